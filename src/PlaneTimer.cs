/*
 * Shows the time elapsed since Awake as minutes and seconds on up to three PlaneCounter digits.
 * Update rounds the elapsed seconds up and ChangeCount splits the values into digits.
 * SetCurrentTime freezes the display at a given number of seconds.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/Timer")]
public class PlaneTimer : MonoBehaviour
{
    public PlaneTimer()
    {
    }

    public GameObject timer_digit_1;
    public GameObject timer_digit_2;
    public GameObject timer_digit_3;
    private float startTime;
    private float currentTime;
    public bool forced;

    public virtual void Awake()
    {
        this.startTime = Time.time;
    }

    public virtual void Update()
    {
        // Once forced is set, the clock is no longer read, so the shown time stays at the value
        // passed to SetCurrentTime.
        if (!this.forced)
            this.currentTime = Mathf.CeilToInt(Time.time - this.startTime);
        // For 125 seconds, digit 1 gets 125 / 60 = 2 minutes and keeps only the units, so 10
        // minutes or more wraps. Digits 2 and 3 both get 125 % 60 = 5 and take its tens, 0, and
        // its units, 5.
        if (this.timer_digit_1)
            this.ChangeCount(this.timer_digit_1, "timer_digit_1", (int) (this.currentTime / 60));
        if (this.timer_digit_2)
            this.ChangeCount(this.timer_digit_2, "timer_digit_2", (int) (this.currentTime % 60));
        if (this.timer_digit_3)
            this.ChangeCount(this.timer_digit_3, "timer_digit_3", (int) (this.currentTime % 60));
    }

    private void ChangeCount(GameObject counter, string digit, int index_value)
    {
        int u1 = index_value % 10;
        int t1 = (index_value - u1) / 10 % 10;
        if (digit == "timer_digit_1")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(u1);
        if (digit == "timer_digit_2")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(t1);
        if (digit == "timer_digit_3")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(u1);
    }

    public virtual float GetCurrentTime()
    {
        return this.currentTime;
    }

    public virtual void SetCurrentTime(float timestamp)
    {
        this.currentTime = timestamp;
        this.forced = true;
    }

    public virtual void Main()
    {
    }
}
