/*
 * Scene type for this room, with no behaviour beyond AdventureScene.
 */
using UnityEngine;
public class BawialniaScene : AdventureScene
{
}
