// Billing stand-in for the app store's in-app purchase of the full game (not rebuilt here). The
// store answers unpaid: nothing is unlocked. Only a test's own call to AnswerPaidForTest makes it
// answer paid; then a purchase or a restore records the full game where GameManager reads it.
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Stand-ins/Full Game Unlocker")]
public class FullGameUnlocker : MonoBehaviour
{
	private bool store_answers_paid = false;
	private int pending_transactions = 0;

	/// <summary>Asks the store for the full game.</summary>
	public virtual void GetPayement()
	{
		pending_transactions++;
		Answer();
	}

	/// <summary>Asks the store to restore past purchases.</summary>
	public virtual void RestorePayement()
	{
		pending_transactions++;
		Answer();
	}

	/// <summary>Finishes what is pending.</summary>
	public virtual void ClearTransactions()
	{
		pending_transactions = 0;
	}

	public virtual int GetPendingTransactions()
	{
		return pending_transactions;
	}

	/// <summary>For a test's own call only: the store answers paid from now on.</summary>
	public virtual void AnswerPaidForTest()
	{
		store_answers_paid = true;
	}

	private void Answer()
	{
		if (store_answers_paid)
			PlayerPrefs.SetInt("TKR_FULL_GAME", 1);
	}
}
