// Stands in for the game's map manager and its map data: the walk grid of the current map is open everywhere and a path is the straight line.
using System.Collections.Generic;

public class MapManager
{
	public static readonly MapManager Instance = new MapManager();

	public uint currentId;
	public MapInfo _mapInfo = new MapInfo();

	public bool IsWalkAble(int x, int y) { return true; }

	// The tile of a map position (pixels).
	public Point getGPosByPPos(int x, int y) { return new Point(x / _mapInfo.param.tile_size, y / _mapInfo.param.tile_size); }

	// No map data: no map hides pets or plays a cutscene.
	public bool IsCurMapHidePets() { return false; }
	public bool IsCurmapCutSceneMap(bool onlyMine = false) { return false; }

	// On an open grid the path is the straight line: start and end, or just the start when they meet.
	public List<Point> findPath(Point from, Point to, List<Point> path)
	{
		path = path ?? new List<Point>();
		path.Clear();
		path.Add(from);
		if ((int)from.x != (int)to.x || (int)from.y != (int)to.y) path.Add(to);
		return path;
	}
}

public class Point
{
	public float x;
	public float y;

	public Point(float x, float y) { this.x = x; this.y = y; }
}

public class MapInfo
{
	public MapParam param = new MapParam();
}

public class MapParam
{
	// A tile is one world unit (100 map pixels): the walk code takes world positions as tiles (AImgr.MoveToPt, RemotePlayerManager's follow and stop).
	public int tile_size = 100;
}
