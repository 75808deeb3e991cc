/*
 * Provides a single IOSCommonManager component through Instance. On first access it finds or
 * creates a GameObject with the fixed name, adds the component if it is absent, and keeps that
 * object across scene loads.
 */
using UnityEngine;

public class IOSCommonManager : MonoBehaviour {

	private const string NAME = "IOSCommonManager";
	private	bool	m_bInit;

	private static IOSCommonManager gInstance = null;

	public static IOSCommonManager Instance{
		get{			
			if( gInstance == null)
			{
				GameObject gInst = GameObject.Find( NAME );
				
				if ( gInst == null )
				{
					gInst = new GameObject ( NAME );					
				}				
				
				gInstance = gInst.GetComponent<IOSCommonManager> ();

				if( gInstance == null )
				{
					gInstance = gInst.AddComponent<IOSCommonManager>();
				}

				gInstance.MakeDefault();	
			}	
			
			return gInstance;
		}
	}

	public void Init()
	{
		m_bInit = true;
	}
	
	private void MakeDefault()
	{
		GameObject.DontDestroyOnLoad( gInstance.gameObject );
		name = NAME;		
	}

	public string ImportString()
	{
		return string.Empty;
	}

	public void ExportString(string exportData)
	{

	}
}
