/*
 * Serializable record pairing a name string with a Monster script reference.
 */
using UnityEngine;
using System;


[Serializable()]
public class MonsterInfo : System.Object
{
	public System.String mName;
	public Monster mMonsterScript;
}
