// The game's education store (GameDataManager.educationData): the education lines the server sent.
using System.Collections.Generic;
using System.Linq;
using CitRuntime;
using NetSocket.Request;

public class EducationData
{
	List<education> edus = new List<education>();

	public void onEduList(s2c_edu_list msg) { edus = msg.edus ?? new List<education>(); }

	public List<education> GetEduData() { return edus; }

	// The combat points all education lines give.
	public int getCombpt() { return edus.ConvertAll(e => e.combpt).Sum(); }
}
