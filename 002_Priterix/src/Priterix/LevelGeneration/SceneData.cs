/*
 * Serializable record bundling a Scene with an extra prefab handle and an array of setup
 * parameters of any type. All three are set once in the constructor and exposed only through
 * getters.
 */
using System;
using Valrarel;
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [Serializable]
    public class SceneData
    {
        [SerializeField]
        private Scene scene_;

        public Scene pScene { get { return scene_; } }

        [SerializeField]
        private PrefabHandle scene_additional_prefab_;

        public PrefabHandle pSceneAdditionalPrefab { get { return scene_additional_prefab_; } }

        [SerializeField]
        private object[] scene_setup_parameters_;

        public object[] pSceneSetupParameters { get { return scene_setup_parameters_; } }

        /// <summary>
        /// The params argument lets callers list setup values inline; when an array is passed, that
        /// same array is stored.
        /// </summary>
        public SceneData(Scene scene, PrefabHandle scene_additional_prefab, params object[] scene_setup_parameters)
        {
            scene_ = scene;
            scene_additional_prefab_ = scene_additional_prefab;
            scene_setup_parameters_ = scene_setup_parameters;
        }
    }
}
