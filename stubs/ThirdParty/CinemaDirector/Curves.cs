// Stand-in for Cinema Director's curve clips (CinemaClipCurve, CinemaActorClipCurve, CinemaMultiActorCurveClip, MemberClipCurveData): curves sampled over the clip's time and written to the actors' component members.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace CinemaDirector
{
	public enum PropertyTypeInfo
	{
		None,
		Int,
		Long,
		Float,
		Double,
		Vector2,
		Vector3,
		Vector4,
		Quaternion,
		Color,
	}

	[Serializable]
	public class MemberClipCurveData
	{
		// The component's type name and the property or field it drives.
		public string Type;
		public string PropertyName;
		public bool IsProperty = true;
		public PropertyTypeInfo PropertyType;
		public AnimationCurve Curve1 = new AnimationCurve();
		public AnimationCurve Curve2 = new AnimationCurve();
		public AnimationCurve Curve3 = new AnimationCurve();
		public AnimationCurve Curve4 = new AnimationCurve();

		internal Component FindComponent(GameObject actor)
		{
			Component[] components = actor.GetComponents<Component>();
			for (int i = 0; i < components.Length; ++i)
			{
				Type type = components[i].GetType();
				if (type.Name == Type || type.FullName == Type)
				{
					return components[i];
				}
			}
			return null;
		}

		internal object GetValue(Component component)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (IsProperty)
			{
				PropertyInfo property = component.GetType().GetProperty(PropertyName, flags);
				return property != null ? property.GetValue(component) : null;
			}
			FieldInfo field = component.GetType().GetField(PropertyName, flags);
			return field != null ? field.GetValue(component) : null;
		}

		internal void SetValue(Component component, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (value == null)
			{
				return;
			}
			if (IsProperty)
			{
				PropertyInfo property = component.GetType().GetProperty(PropertyName, flags);
				if (property != null && property.CanWrite)
				{
					property.SetValue(component, value);
				}
				return;
			}
			FieldInfo field = component.GetType().GetField(PropertyName, flags);
			if (field != null)
			{
				field.SetValue(component, value);
			}
		}
	}

	public class CinemaClipCurve : TimelineAction
	{
		[SerializeField]
		private List<MemberClipCurveData> curveData = new List<MemberClipCurveData>();

		public List<MemberClipCurveData> CurveData
		{
			get { return curveData; }
			set { curveData = value; }
		}

		// The member's value at this time, boxed as the member's own type.
		public object evaluate(MemberClipCurveData memberData, float time)
		{
			switch (memberData.PropertyType)
			{
				case PropertyTypeInfo.Int:
					return (int)Math.Round(memberData.Curve1.Evaluate(time));
				case PropertyTypeInfo.Long:
					return (long)Math.Round(memberData.Curve1.Evaluate(time));
				case PropertyTypeInfo.Float:
					return memberData.Curve1.Evaluate(time);
				case PropertyTypeInfo.Double:
					return (double)memberData.Curve1.Evaluate(time);
				case PropertyTypeInfo.Vector2:
					return new Vector2(memberData.Curve1.Evaluate(time), memberData.Curve2.Evaluate(time));
				case PropertyTypeInfo.Vector3:
					return new Vector3(memberData.Curve1.Evaluate(time), memberData.Curve2.Evaluate(time), memberData.Curve3.Evaluate(time));
				case PropertyTypeInfo.Vector4:
					return new Vector4(memberData.Curve1.Evaluate(time), memberData.Curve2.Evaluate(time), memberData.Curve3.Evaluate(time), memberData.Curve4.Evaluate(time));
				case PropertyTypeInfo.Quaternion:
					return new Quaternion(memberData.Curve1.Evaluate(time), memberData.Curve2.Evaluate(time), memberData.Curve3.Evaluate(time), memberData.Curve4.Evaluate(time));
				case PropertyTypeInfo.Color:
					return new Color(memberData.Curve1.Evaluate(time), memberData.Curve2.Evaluate(time), memberData.Curve3.Evaluate(time), memberData.Curve4.Evaluate(time));
				default:
					return null;
			}
		}

		// Inside the clip the members follow their curves; on leaving it they get the value at its nearer end once.
		internal bool SampleWindow(float time, ref bool inside, out float sample_time)
		{
			if (time >= firetime && time <= EndTime)
			{
				inside = true;
				sample_time = time;
				return true;
			}
			sample_time = Math.Clamp(time, firetime, EndTime);
			if (inside)
			{
				inside = false;
				return true;
			}
			return false;
		}
	}

	public class CinemaActorClipCurve : CinemaClipCurve
	{
		private bool inside;

		public GameObject Actor
		{
			get
			{
				TimelineTrack track = TimelineTrack;
				if (track == null)
				{
					return null;
				}
				IActorTrack actor_track = track as IActorTrack;
				Transform actor = actor_track != null ? actor_track.Actor : TimelineTrack.GroupActor(track.TrackGroup);
				return actor != null ? actor.gameObject : null;
			}
		}

		public void SampleTime(float time)
		{
			GameObject actor = Actor;
			float sample_time;
			if (actor == null || !SampleWindow(time, ref inside, out sample_time))
			{
				return;
			}
			for (int i = 0; i < CurveData.Count; ++i)
			{
				Component component = CurveData[i].FindComponent(actor);
				if (component != null)
				{
					CurveData[i].SetValue(component, evaluate(CurveData[i], sample_time));
				}
			}
		}

		public void Reset()
		{
			inside = false;
		}
	}

	// Curve i drives the same member on actor i of the multi-actor group.
	public class CinemaMultiActorCurveClip : CinemaClipCurve
	{
		private readonly List<(Component component, MemberClipCurveData member, object value)> initialValues = new List<(Component, MemberClipCurveData, object)>();
		private bool inside;

		private List<Transform> Actors
		{
			get
			{
				TimelineTrack track = TimelineTrack;
				return track != null ? new List<Transform>(TimelineTrack.GroupActors(track.TrackGroup)) : new List<Transform>();
			}
		}

		public override void Initialize()
		{
			initialValues.Clear();
			inside = false;
			List<Transform> actors = Actors;
			for (int i = 0; i < actors.Count && i < CurveData.Count; ++i)
			{
				Component component = actors[i] != null ? CurveData[i].FindComponent(actors[i].gameObject) : null;
				if (component != null)
				{
					initialValues.Add((component, CurveData[i], CurveData[i].GetValue(component)));
				}
			}
		}

		public void SampleTime(float time)
		{
			float sample_time;
			if (!SampleWindow(time, ref inside, out sample_time))
			{
				return;
			}
			List<Transform> actors = Actors;
			for (int i = 0; i < actors.Count && i < CurveData.Count; ++i)
			{
				Component component = actors[i] != null ? CurveData[i].FindComponent(actors[i].gameObject) : null;
				if (component != null)
				{
					CurveData[i].SetValue(component, evaluate(CurveData[i], sample_time));
				}
			}
		}

		public void Revert()
		{
			for (int i = 0; i < initialValues.Count; ++i)
			{
				if (initialValues[i].component != null)
				{
					initialValues[i].member.SetValue(initialValues[i].component, initialValues[i].value);
				}
			}
			inside = false;
		}
	}
}
