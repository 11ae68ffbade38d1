// An atlas PreLoadUIManager loads at the start, by name.
[System.Serializable]
public class PreDownloadAtlas
{
	public string Name;
	public UIAtlas atlas;
}
