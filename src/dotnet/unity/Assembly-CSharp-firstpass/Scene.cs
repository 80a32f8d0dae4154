using UnityEngine;

public enum ForceJumpDirection
{
	DIRECTION_AB,
	DIRECTION_BA
}

public enum JumpDirection
{
	DIRECTION_JUMP_IN,
	DIRECTION_JUMP_OUT
}

public delegate void OnButtonBegin(ButtonBase button);

public delegate void OnButtonClick(InputPhase inputPhase, ButtonBase button);

public delegate void OnButtonDrag(Vector3 position, ButtonBase button);

public delegate void OnDestinationReached();

public delegate void OnEvent(int eventId);
