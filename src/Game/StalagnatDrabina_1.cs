/*
 * Ladder with the base behavior only, adding nothing of its own.
 */
using UnityEngine;

public class StalagnatDrabina_1 : StalagnatDrabina
{
}
