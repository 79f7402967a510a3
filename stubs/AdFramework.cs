// Plain stand-in for the ad framework (not rebuilt): this build has no banner, so there is
// nothing to lay out and the banner takes no height.
public static class AMConfigsParser
{
	public static class AMBuildParamsInside
	{
		public static bool hasBanner = false;
	}
}

public static class MBanner
{
	public static int height = 0;

	public static void resize() { }
}
