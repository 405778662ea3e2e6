using System;
using System.IO;
using UnityEngine;

// The stand-in's scene and PlayerPrefs are static: tests run one at a time, each in a folder of its own.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	readonly string home = Directory.GetCurrentDirectory();
	readonly string folder = Directory.CreateTempSubdirectory("tanks").FullName;

	protected SceneTest()
	{
		Directory.SetCurrentDirectory(folder);
		PlayerPrefs.Load();
	}

	public void Dispose()
	{
		Directory.SetCurrentDirectory(home);
		Directory.Delete(folder, true);
	}

	protected static T Run<T>(string[] fields, params string[] frames) where T : MonoBehaviour
	{
		return (T)Player.Run(typeof(T).Name, fields, frames);
	}
}
