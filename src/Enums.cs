/*
 * Declares the serializable enums shared across the game: touch-control states, enemy and
 * instruction actions, item, hologram, movement and zone kinds, and the screen and button
 * identifiers the UI scripts switch on. Several enums are used by their numeric value, so member
 * order sets those numbers; ScreenOptions casts ScreenType to int to fetch screens from the screen
 * manager.
 */
using UnityEngine;
using System;


[Serializable]
public enum ConstraintAxis{
	X,
	Y,
	Z
}

[Serializable]
public enum ControlState{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}

[Serializable]
public enum EnemyAction{
	NONE, 
	MOVE_LEFT,
	MOVE_RIGHT, 
	MOVE_UP, 
	MOVE_DOWN, 
	STOP ,
	JUMP,
	DEAD,
	GO_HOME,
	ATTACK,
	HIT,
}

[Serializable]
public enum EnemyType{
	HEDGEHOG, 
	BIRD, 
	SPIDER
}

[Serializable]
public enum GUIButtonType{
	PAUSE,
	JUMP, 
	FIRE,
	INFO
}

[Serializable]
public enum HologramType{
	NONE, 
	NORMAL_FIRE, 
	RAPID_FIRE,
	BIG_FIRE, 
	JUMP,
	DOUBLE_JUMP,
	EXIT_DOOR,
	CLIMB,
	PUSH_BLOCK,
	DESTROY_BLOCK,
	HEART_BOSS,
	START_LEVEL
}

[Serializable]
public enum Instruction{
	NONE, 
	MOVE_LEFT,
	MOVE_RIGHT, 
	MOVE_UP, 
	MOVE_DOWN, 
	STOP,
	JUMP,
}

[Serializable]
public enum InstructionChangeTo{
	MOVE_LEFT,
	MOVE_RIGHT, 
	MOVE_UP, 
	MOVE_DOWN, 
	STOP,
	JUMP,	
	REMOVE_TRIGGER,
}

[Serializable]
public enum ItemsType{
	NONE,
	KEY,
	COINS,
	HEART,
	BIG_BALL,
	RAFALE_BALL,
	EXTRA_HEART
}

[Serializable]
public enum MovementType{
	NONE,
	ROTATION, 
	HORIZONTAL, 
	VERTICAL, 
	FALL,
	PUSH,
	MOVEABLE,
	SHAKE,
	DESTROYABLE
}

[Serializable]
public enum PlaneButtonType{
	NONE,
	SOUND,
	SWITCH_SCREEN,
	/// <summary>
	/// The explicit 4 leaves 3 unused, and every later member counts up from it, so JUMP is 5 and
	/// PAIEMENT is 15.
	/// </summary>
	SWITCH_SCENE = 4,
	JUMP,
	FIRE,
	RIGHT,
	LEFT,
	UP,
	DOWN,
	QUIT,
	RESTART,
	PAUSE,
	LANGUAGE,
	PAIEMENT,
}

[Serializable]
public enum ScreenType{
	NONE,
	START,
	CREDIT,
	WORLD_0,
	WORLD_1,
	WORLD_2,
	WORLD_3,
	PAUSE,
	FINISH,
	DEAD,
	OPTION,
	STORY,
	INTRO,
	PAYBACK,
	END_LEVEL
}	

[Serializable]
public enum TargetScreen{
	NONE,
	START,
	CREDIT,
	WORLD_O,
	WORLD_1,
	WORLD_2,
	WORLD_3,
	PAUSE,
	FINISH,
	DEAD,
	OPTION,
	STORY,
	INTRO,
	PAYBACK
}	
	
[Serializable]
public enum TypeActionMove{
	NONE,
	UP,
	DOWN,
	LEFT,
	RIGHT
}	

[Serializable]
public enum TypeOfCounter{
	NONE,
	COINS,
	ENEMIS
}

[Serializable]
public enum ZoneType{
	NONE, // 0
	START_POINT, // 1
	SAVE_POINT, // 2
	CHECK_POINT, // 3
	HOME_POINT, // 4
	CLIMB_ZONE,//5
	KILL_ZONE,//6
	GO_BACK_ZONE,//7
	END_POINT = 9,//9
	FIGHT_POINT, //10
	ATTACK_POINT, //11
	GMK_POINT,//12
	NO_RETURN,//13
	ACTION_POINT,//14
	TIBULE_POINT//15
}
