using UnityEngine;

/// <summary>
/// One step of a story scene built from a story table row: who acts (actor id and shown name),
/// the action and sub action, face and emoticon, and up to two lines of text.
/// </summary>
public class StoryEvt
{
	public int		seqId		= 0;
	public int		actorId		= 0;
	public string	name		= string.Empty;
	public string	action		= string.Empty;
	public string	subAction	= string.Empty;
	public int		faceId		= 0;
	public int		emoticonId	= 0;
	public string	text1		= string.Empty;
	public string	text2		= string.Empty;
}
