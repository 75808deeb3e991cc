using UnityEngine;

namespace dorrorix.pb
{
	/// <summary>
	/// The skip button shown during a cinema. UIManager.ShowCinemaSkipBtn hands it the object and
	/// message that end the running cinema; a press sends that message once and hides the button.
	/// </summary>
	public class CinemaSkipBtn : MonoBehaviour
	{
		GameObject		m_HandlerObj	= null;
		string			m_HandlerFunc	= string.Empty;

		void OnDestroy()
		{
			m_HandlerObj = null;
		}

		public void SetHandlerInfo(GameObject handlerObj, string handlerFunc)
		{
			m_HandlerObj = handlerObj;
			m_HandlerFunc = handlerFunc;
		}

		public void PushSkipBtn()
		{
			GameObject handlerObj = m_HandlerObj;
			string handlerFunc = m_HandlerFunc;
			m_HandlerObj = null;
			m_HandlerFunc = string.Empty;

			UIManager.HideCinemaSkipBtn();

			if (handlerObj != null && string.IsNullOrEmpty(handlerFunc) == false)
			{
				handlerObj.SendMessage(handlerFunc);
			}
		}
	}
}
