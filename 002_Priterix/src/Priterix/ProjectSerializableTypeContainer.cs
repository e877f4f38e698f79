/*
 * Declares named serializable types so that fields can hold pairs and small records as concrete
 * classes Unity can store. Most classes just close the generic Pair over fixed types, such as a
 * gizmo enum with a sprite or colour, a prefab or instantiator handle with a float or int, or a
 * Morta place with one or several handles. Two classes instead keep private serialized fields
 * behind read-only properties, so their values come only from serialized data.
 */
using System;
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.LevelGeneration.Link;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Objects;
using Valrarel.Handle;
using Priterix.Stat;
using Valrarel.Data;
using Priterix.Shrines;
using Priterix.Inventory;

namespace Priterix
{

#region Priterix
/// <summary>
/// Each Pair subclass here adds no members beyond what Pair declares.
/// </summary>
[System.Serializable]
public class StringBoolPair : Pair<string, bool>
{ }
#endregion

#region GENERAL
//UnityEngine
[System.Serializable]
public class GizmoSpritePair : Pair<GizmoSpriteEnum, Sprite>
{
	
}

[System.Serializable]
public class GizmoColorPair : Pair<GizmoColorEnum, Color>
{
	
}
#endregion

#region VALRAREL
////////////////////////////////////////////////////////////////////////
//                                                                    //
//                                 HANDLE                             //
//                                                                    //
////////////////////////////////////////////////////////////////////////

//Valrarel.Handle.PrefabHandle
[System.Serializable]
public class PrefabHandleProbabilityPair: Pair<PrefabHandle, float> {}

/// <summary>
/// Pairs an InstantiatorHandle with a float, next to the PrefabHandle and Sprite variants that use
/// the same float form.
/// </summary>
[System.Serializable]
public class InstantiatorHandleProbabilityPair : Pair<InstantiatorHandle, float> { }

//UnityEngine
[System.Serializable]
public class SpriteProbabilityPair: Pair<Sprite, float> {}

////////////////////////////////////////////////////////////////////////
//                                                                    //
//                                 Dynamic Instantiation              //
//                                                                    //
////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class InstantiatorHandleCountPair : Pair<InstantiatorHandle, int> { }

#endregion

/////////////////////////////////////////////////////
[System.Serializable]
public class LootDropParametersChance
    : Pair<LootDropParameterAsset, Valrarel.Data.StatNodeReference>
{
}

/// <summary>
/// Holds a spawn handle with a count range; both are read-only from code and set only through
/// serialization.
/// </summary>
[System.Serializable]
public class PrefabHandleCountRangePair
{
    [SerializeField]
    private Valrarel.Handle.PrefabInstantiatorHandle spawning_object_handle_;
    [SerializeField]
    private Valrarel.RangeValue count_range_;


    public Valrarel.Handle.PrefabInstantiatorHandle pSpawningObjectHandle { get { return spawning_object_handle_; } }
    public Valrarel.RangeValue pCountRange { get { return count_range_; } }
}

[System.Serializable]
public class EnumIntCountPair : Pair<EnumInt, int>
{ }

[System.Serializable]
public class ShrineAnimationPair : Pair<ShrineTypeEnum, string>
{
}

[System.Serializable]
public class StatTypeModificationPair : Pair<StatEnum, StatModificationHandler>
{
}

[System.Serializable]
public class AnimatorStateNamePair : Pair<Animator, string>
{

}

[System.Serializable]
public class SpriteRendererMirrorState : Pair<SpriteRendererMirror, bool>
{

}

/// <summary>
/// The Morta place pairs come in single-handle and array forms for both InstantiatorHandle and
/// PrefabInstantiatorHandle, plus a plain PrefabHandle form.
/// </summary>
[System.Serializable]
public class MortaPlaceInstantiatorHandleArrayPair
    : Pair<MortaPlacesEnum, InstantiatorHandle[]>
{
}

[System.Serializable]
public class MortaPlaceInstantiatorHandlePair
    : Pair<MortaPlacesEnum, InstantiatorHandle>
{
}

[System.Serializable]
public class MortaPlacePrefabInstantiatorHandleArrayPair
    : Pair<MortaPlacesEnum, PrefabInstantiatorHandle[]>
{
    
}

[System.Serializable]
public class MortaPlacePrefabHandlePair
    : Pair<MortaPlacesEnum, PrefabHandle>
{

}

[System.Serializable]
public class MortaPlacePrefabInstantiatorHandlePair
    : Pair<MortaPlacesEnum, PrefabInstantiatorHandle>
{
}
/// <summary>
/// Groups a prefab handle with a required Rect area and a float chance; name_ has no accessor and
/// is held only in serialized data.
/// </summary>
[System.Serializable]
public class PrefabHandleAreaPropbability
{
    [SerializeField]
    private string name_;
    [SerializeField]
    private PrefabInstantiatorHandle prefab_handle_;
    [SerializeField]
    private Rect required_area_;
    [SerializeField]
    private float chance_;

    public PrefabInstantiatorHandle pPrefabHandle { get { return prefab_handle_; } }
    public Rect pRequiredArea { get { return required_area_; } }
    public float pChance { get { return chance_; } }
}

}
