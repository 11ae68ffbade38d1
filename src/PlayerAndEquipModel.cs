// Model tables of SystemManager.database: character and equipment models, the particle sets of states and art resources.
using System.Collections.Generic;

public class PlayerAndEquipModel
{
	public int id;
	public string bundlelName;
	public int relatedEquip;
	public string bindPoint;
}

public class StateConfig
{
	public List<StateParticleInfo> ParticleInfos = new List<StateParticleInfo>();
}

public class StateParticleInfo
{
	public string effectName;
	public string effectParentName;
}

public class ArtRes
{
	public string texName;
	public string matName;
}
