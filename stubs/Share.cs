// Stand-in for the LeadBolt ad wall plug-in, an ad service that cannot run here: it only says
// that the wall would open.
public static class Share
{
	public static void leadBoltWall()
	{
		UnityEngine.Engine.Out.WriteLine("ad wall");
	}
}
