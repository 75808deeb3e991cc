/*
 * Keeps its game object alive across scene loads and calls RefreshLabel once at start.
 */
using System;
using UnityEngine;

public class ServerLoadingUI : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
		this.RefreshLabel();
	}

	public void RefreshLabel()
	{
	}

	private void Update()
	{
	}
}
