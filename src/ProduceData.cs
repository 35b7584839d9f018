/// <summary>
/// One step of a lobby cutscene (UI_Produce/produceData): the cutscene it belongs to
/// (_produceName, the name of its prefab) and how long the step shows, in seconds.
/// </summary>
[System.Serializable]
public class ProduceData
{
	public int _dataID;
	public string _produceName;
	public double _duration;
}
