/*
 * Adds nothing to CzajnikBasicNode; the landing-node classes here derive from it.
 */
using UnityEngine;

public class CzajnikWalkNode : CzajnikBasicNode 
{
}
