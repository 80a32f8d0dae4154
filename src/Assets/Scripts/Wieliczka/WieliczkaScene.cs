/*
 * An AdventureScene subclass that adds no members of its own.
 */
using UnityEngine;

public class WieliczkaScene : AdventureScene {

}
