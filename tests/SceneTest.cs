using UnityEngine;
using Xunit;

// The stand-in's scene, time and input are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene at time 0, with input let through and a repeatable Random.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Frames.Reset();
		Common.inputFlag = true;
		UnityEngine.Random.InitState(1);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}
}
