using UnityEngine;

/// <summary>
/// Quality chance weights for one item.
/// </summary>
public class RandomQualitysData {
	public int	itemID;
	public string	strDesc;
	public int[] QualityT 		= new int[5];	// 레어도 확률

	public RandomQualitysData(){}
	
	/// <summary>
	/// The description is read from cell 6, after the weights.
	/// </summary>
	public RandomQualitysData setData( string[] data) {	
		itemID				= System.Convert.ToInt32(data[ 0]);

		// 레어도 확률
		QualityT[ 0]		= System.Convert.ToInt32(data[ 1]);
		QualityT[ 1]		= System.Convert.ToInt32(data[ 2]);
		QualityT[ 2]		= System.Convert.ToInt32(data[ 3]);
		QualityT[ 3]		= System.Convert.ToInt32(data[ 4]);
		QualityT[ 4]		= System.Convert.ToInt32(data[ 5]);
		
		strDesc				= System.Convert.ToString( data[6]);

		return this;
	}


}
