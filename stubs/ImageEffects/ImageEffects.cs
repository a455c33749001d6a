// Stand-in for Unity's standard image effects (Tonemapping, DepthOfFieldScatter, SunShafts,
// AntialiasingAsPostEffect): camera components that keep their settings and render nothing.
using UnityEngine;

public class Tonemapping : MonoBehaviour
{
	public float middleGrey = 0.4f;
	public float white = 2f;
}

public class DepthOfFieldScatter : MonoBehaviour
{
	public float focalSize = 0.05f;
}

public class SunShafts : MonoBehaviour
{
}

public class AntialiasingAsPostEffect : MonoBehaviour
{
}
