using UnityEngine;
using System.Collections.Generic;

/*
	id,		ModelType,		AnimType,		BodyPrefab,		BodyTexture1,		BodyTexture2,		BodyTexture3, 
 	BdAtkPrefab,		BdShdPrefab,		HoldPrefab,		HoldTexture,		AmulPrefab,  		AmulTexture,		Tail1Prefab,		
  	Tail1Texture,		Tail2Prefab,		Tail2Texture,		TailA_1Prefab,		TailA_1Texture,		TailA_2Prefab,		TailA_2Texture,		
  	TailC1,		TailC2,		TailC3,		Prefab,		AtkEqPrefab,		ShdEqPrefab,		StandPrefab,		
  	PetBasePos,		PetFollowPos,		PetShootPos,		Scale
 */

class PartsJobSrcTraits : BaseTraits<PartsJobSrcData>
{
	public PartsJobSrcTraits()
	{
	}
	
	/// <summary>
	/// Builds one PartsJobSrcData per row of prefab and texture paths.
	/// </summary>
	public PartsJobSrcData setData(string[] data)
	{
		PartsJobSrcData obj = new PartsJobSrcData();
		return obj.setData(data);
	}

	/// <summary>
	/// Resource paths are not translated, so language rows are ignored.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
