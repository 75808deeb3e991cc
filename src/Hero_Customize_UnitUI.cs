/*
 * Declares an empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class Hero_Customize_UnitUI : MonoBehaviour 
{	
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
