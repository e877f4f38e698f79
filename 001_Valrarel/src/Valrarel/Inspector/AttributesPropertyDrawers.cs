#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using System;

namespace Valrarel.Inspector
{
	public class FlagPropertyDrawerAttribute : PropertyAttribute
	{
	}

	public class GUIDPropertyDrawerAttribute : PropertyAttribute
	{
	}

	#if UNITY_EDITOR
	[CustomPropertyDrawer(typeof(FlagPropertyDrawerAttribute))]
	public class FlagPropertyDrawer : PropertyDrawer
	{
		public override float GetPropertyHeight (SerializedProperty property, GUIContent label)
		{
			return EditorGUI.GetPropertyHeight(property,label);
		}
		
		public override void OnGUI (Rect position, SerializedProperty property, GUIContent label)
		{
			property.intValue = EditorGUI.MaskField(position, label, property.intValue, property.enumNames);
		}
	}

	[CustomPropertyDrawer(typeof(GUIDPropertyDrawerAttribute))]
	public class GUIDPropertyDrawer : PropertyDrawer
	{
		public override float GetPropertyHeight (SerializedProperty property, GUIContent label)
		{
			return EditorGUIUtility.singleLineHeight * 2f;
		}
		
		public override void OnGUI (Rect position, SerializedProperty property, GUIContent label)
		{
			string guid = property.stringValue;
			Guid new_guid;
			bool is_valid = Guid.TryParse(guid, out new_guid);
			
			EditorGUIUtility.wideMode = true;
			
			
			if(!is_valid)
			{
				EditorGUI.HelpBox(position, "Invalid GUID '" + guid + "'", MessageType.Error);
				return;
			}
			
			var name_rect = new Rect(position.x, position.y, position.width, position.height / 2f);
			var guid_rect = new Rect(name_rect.x, name_rect.y + name_rect.height, name_rect.width, name_rect.height);
			
			EditorGUIUtility.labelWidth = 50;
			if(GUI.Button(name_rect, new GUIContent("Rename<-", "Rename this asset.")))
			{
				PopupWindow.Show(name_rect, new StringPopupContent(string.Empty, property.name, (string name)=>
				                                                   {
					if(name.Length > 0)
						property.serializedObject.targetObject.name = name;
					PopupWindow.Close();
				}));
			}
			EditorGUIUtility.labelWidth = 0;
			
			bool is_changed = GUI.changed;
			GUI.changed = false;
			
			guid = EditorGUI.TextField(guid_rect, "GUID", guid);
			
			if(GUI.changed)
			{
				property.stringValue = guid;
			}
			
			GUI.changed = is_changed;
		}
	}

#endif
}
