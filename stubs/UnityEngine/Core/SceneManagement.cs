// Stand-in for the Unity engine's scene management: scenes hold no assets, so a load drops the old scene's objects
// and raises sceneLoaded, where the host builds the new scene's objects (woken together when the handlers return).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene : IEquatable<Scene>
	{
		private readonly int handle_;

		internal Scene(int handle)
		{
			handle_ = handle;
		}

		public int handle
		{
			get { return handle_; }
		}

		public string name
		{
			get { return SceneManager.GetInfo(handle_)?.name; }
		}

		public int buildIndex
		{
			get
			{
				SceneManager.SceneInfo info = SceneManager.GetInfo(handle_);
				return info == null ? -1 : info.build_index;
			}
		}

		public bool isLoaded
		{
			get
			{
				SceneManager.SceneInfo info = SceneManager.GetInfo(handle_);
				return info != null && info.is_loaded;
			}
		}

		public bool IsValid()
		{
			return SceneManager.GetInfo(handle_) != null;
		}

		public GameObject[] GetRootGameObjects()
		{
			// No isLoaded check here, unlike Unity, which throws an ArgumentException when the
			// scene is not loaded.
			return EngineLoop.GetRootGameObjects(handle_).ToArray();
		}

		public bool Equals(Scene other)
		{
			return handle_ == other.handle_;
		}

		public override bool Equals(object other)
		{
			return other is Scene && Equals((Scene)other);
		}

		public override int GetHashCode()
		{
			return handle_;
		}

		public static bool operator ==(Scene lhs, Scene rhs)
		{
			return lhs.handle_ == rhs.handle_;
		}

		public static bool operator !=(Scene lhs, Scene rhs)
		{
			return lhs.handle_ != rhs.handle_;
		}
	}

	public static class SceneManager
	{
		internal sealed class SceneInfo
		{
			public string name;
			public int build_index;
			public bool is_loaded;
		}

		private struct LoadRequest
		{
			public string name;
			public LoadSceneMode mode;
		}

		// No build settings exist: a scene name gets the next build index the first time it is loaded.
		private static readonly List<string> sBuildScenes = new List<string>();
		private static readonly Dictionary<int, SceneInfo> sScenes = new Dictionary<int, SceneInfo>();
		private static readonly List<LoadRequest> sPendingLoads = new List<LoadRequest>();
		private static int sNextHandle = 3;
		private static int sActiveHandle = 1;
		internal const int DontDestroyOnLoadHandle = 2;

		static SceneManager()
		{
			sScenes[1] = new SceneInfo { name = string.Empty, build_index = -1, is_loaded = true };
			sScenes[DontDestroyOnLoadHandle] = new SceneInfo { name = "DontDestroyOnLoad", build_index = -1, is_loaded = true };
		}

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static int ActiveHandle
		{
			get { return sActiveHandle; }
		}

		internal static SceneInfo GetInfo(int handle)
		{
			SceneInfo info;
			return sScenes.TryGetValue(handle, out info) ? info : null;
		}

		public static Scene GetActiveScene()
		{
			return new Scene(sActiveHandle);
		}

		// As in the engine, the load happens at the start of the next frame (EngineLoop.StepFrame).
		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (string.IsNullOrEmpty(sceneName))
			{
				Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index -1");
				return;
			}
			if (!sBuildScenes.Contains(sceneName))
			{
				sBuildScenes.Add(sceneName);
			}
			sPendingLoads.Add(new LoadRequest { name = sceneName, mode = mode });
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex, LoadSceneMode.Single);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			// An index is only valid once a scene of that index has been loaded by name, unlike
			// Unity, where every scene in the build settings has its index from the start.
			if (sceneBuildIndex < 0 || sceneBuildIndex >= sBuildScenes.Count)
			{
				Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			LoadScene(sBuildScenes[sceneBuildIndex], mode);
		}

		internal static void ProcessPendingLoads()
		{
			while (sPendingLoads.Count > 0)
			{
				LoadRequest request = sPendingLoads[0];
				sPendingLoads.RemoveAt(0);
				Load(request.name, request.mode);
			}
		}

		private static void Load(string scene_name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (KeyValuePair<int, SceneInfo> scene in sScenes)
				{
					if (scene.Key == DontDestroyOnLoadHandle || !scene.Value.is_loaded)
					{
						continue;
					}
					foreach (GameObject root in EngineLoop.GetRootGameObjects(scene.Key))
					{
						Object.DestroyImmediate(root);
					}
					scene.Value.is_loaded = false;
				}
			}
			int handle = sNextHandle++;
			sScenes[handle] = new SceneInfo { name = scene_name, build_index = sBuildScenes.IndexOf(scene_name), is_loaded = true };
			if (mode == LoadSceneMode.Single)
			{
				// The active scene changes here without the activeSceneChanged event Unity raises,
				// and no sceneUnloaded event is sent for the scenes emptied above.
				sActiveHandle = handle;
			}
			// The objects built by sceneLoaded handlers are the scene's content: they wake together once the handlers return.
			UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
			if (handler != null)
			{
				EngineLoop.BeginDeferredWake();
				try
				{
					handler(new Scene(handle), mode);
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
				}
				finally
				{
					EngineLoop.EndDeferredWake();
				}
			}
		}
	}
}
