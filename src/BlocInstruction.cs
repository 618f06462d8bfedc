/*
 * Trigger block that guides enemies with an Instruction value. After enough enemy entries it
 * either rewrites its own instruction or destroys itself, and it can schedule its own removal.
 * When an object tagged Tikrator enters a block whose instruction is NONE, the collider stops
 * being a trigger, so the block becomes solid.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Items/Bloc Instruction")]

public class BlocInstruction : MonoBehaviour {

	
	//Bloc properties
	
	public Instruction instruction = Instruction.STOP;

	public bool overide_jump = false;
	public float jump_extra_height = 8;
	public bool changeInstructionTo  = false;
	public InstructionChangeTo change_to = InstructionChangeTo.MOVE_RIGHT;
	public int trigger_count = 2;
	public bool removeOnTrigger = false;
	public float removeTimeout = 1;
	
	private int getChangeTo;

	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag.Equals("Enemis")) {
			//Enemis controller
			if(changeInstructionTo) {
				// trigger_count goes down by one for each enemy entry. With 2, the third entry
				// applies the change, and every later entry applies it again.
				if(trigger_count <= 0) {
					if(change_to.Equals(InstructionChangeTo.REMOVE_TRIGGER)) {
						Destroy(this.gameObject);
					} else {
						// InstructionChangeTo has no NONE, so each of its values sits one below the
						// Instruction of the same name.
						getChangeTo = (int)change_to + 1;
						instruction = (Instruction)getChangeTo;
					}
					
				}else trigger_count--;
			}
			// Removal is scheduled on every enemy entry, whatever changeInstructionTo is, and
			// happens removeTimeout seconds later.
			if(removeOnTrigger)
				Destroy(this.gameObject,removeTimeout);
		} 
		if(other.tag.Equals("Tikrator")) {
			if(instruction.Equals(Instruction.NONE)) {
				//Bloc controller
				BoxCollider collider = (BoxCollider)GetComponent(typeof(BoxCollider));
				collider.isTrigger = false;
			}
		}
	}
}
