/*
 * Callback types for button begin, click with InputPhase, drag with a Vector3, destination reached
 * and numbered events.
 */
using UnityEngine;

public delegate void OnButtonBegin(ButtonBase button);

public delegate void OnButtonClick(InputPhase inputPhase, ButtonBase button);

public delegate void OnButtonDrag(Vector3 position, ButtonBase button);

public delegate void OnDestinationReached();

public delegate void OnEvent(int eventId);
