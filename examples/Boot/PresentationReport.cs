// What the player sees and hears beside the canvases, read as the engine would draw and play it: the dialogue boxes'
// lines, the mental bubbles' texts, the music manager's channels (what plays), the narration voice's line, a character's
// level-up visual, and the camera's shake (how far it moves the eyes that show the picture). Each is printed on the frame
// where it changes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.FMOD;
using Priterix.CameraManager;
using Priterix.Dialogue;
using Priterix.King;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Presentation
		private Dictionary<DialogueBoxComponent, string> shown_dialogues_ = new Dictionary<DialogueBoxComponent, string>();
		private string[] played_music_ = new string[0];
		private bool shown_shake_;
		private FMOD.Studio.EventInstance played_narration_;
		private HashSet<Priterix.Narrative.MentalBubbleTextComponent> shown_bubbles_ = new HashSet<Priterix.Narrative.MentalBubbleTextComponent>();
		private Dictionary<Priterix.Player.LevelUpVisualizer, bool> shown_level_ups_ = new Dictionary<Priterix.Player.LevelUpVisualizer, bool>();

		private void ReportPresentation(int frame)
		{
			// A box types its line in opaque colour over the rest, which stays transparent: its line shows once it is all
			// typed.
			foreach (DialogueBoxComponent box in UnityEngine.Object.FindObjectsOfType<DialogueBoxComponent>())
			{
				string text = Get<Text>(box, "text_").text;
				string shown = box.pClosed ? "closed" : text.EndsWith("[00000000][-]") ? "\"" + text.Substring(10, text.Length - 26) + "\"" : null;
				string last;
				if (shown != null && (!shown_dialogues_.TryGetValue(box, out last) || last != shown))
				{
					shown_dialogues_[box] = shown;
					Console.WriteLine("[dialogue] frame " + frame + " " + box.name + ": " + shown);
				}
			}

			foreach (Priterix.Narrative.MentalBubbleTextComponent bubble in UnityEngine.Object.FindObjectsOfType<Priterix.Narrative.MentalBubbleTextComponent>())
			{
				if (shown_bubbles_.Add(bubble))
				{
					Console.WriteLine("[mental] frame " + frame + " " + bubble.GetComponent<Text>().text);
				}
			}

			if (MusicManagerComponent.sSingleton != null)
			{
				FMODUnity.StudioEventEmitter[] channels = Get<ValrarelSoundEmitter>(MusicManagerComponent.sSingleton, "sound_emitter_").GetComponents<FMODUnity.StudioEventEmitter>();
				Array.Resize(ref played_music_, channels.Length);
				for (int i = 0; i < channels.Length; ++i)
				{
					string played = channels[i].IsPlaying() ? channels[i].Event : string.Empty;
					if (played != (played_music_[i] ?? string.Empty))
					{
						played_music_[i] = played;
						Console.WriteLine("[music] frame " + frame + " channel " + i + ": " + (played.Length > 0 ? played : "stopped"));
					}
				}
			}

			FMODUnity.StudioEventEmitter narration = Priterix.Sound.NarrationVoiceManagerComponent.sSingleton != null ? Get<FMODUnity.StudioEventEmitter>(Priterix.Sound.NarrationVoiceManagerComponent.sSingleton, "emiter_") : null;
			// Each line is an event instance of its own, though the voice's emitter plays them all.
			FMOD.Studio.EventInstance line = narration != null ? narration.EventInstance : default(FMOD.Studio.EventInstance);
			if (!line.Equals(played_narration_))
			{
				played_narration_ = line;
				if (narration != null)
				{
					Console.WriteLine("[narration] frame " + frame + " " + narration.Event);
				}
			}

			// A character's level-up visual, while it shows over him (on his first frame it is the prefab's, which hides at
			// once).
			foreach (Priterix.Player.PlayerBase player in UnityEngine.Object.FindObjectsOfType<Priterix.Player.PlayerBase>())
			{
				Priterix.Player.LevelUpVisualizer visual = player.GetComponentInChildren<Priterix.Player.LevelUpVisualizer>(true);
				bool shown;
				if (visual != null && shown_level_ups_.TryGetValue(visual, out shown) && shown != visual.gameObject.activeSelf)
				{
					Console.WriteLine("[level up] frame " + frame + " " + player.name + ": " + (visual.gameObject.activeSelf ? "shown" : "hidden"));
				}
				if (visual != null)
				{
					shown_level_ups_[visual] = shown_level_ups_.ContainsKey(visual) && visual.gameObject.activeSelf;
				}
			}

			CameraManagerComponent camera = CameraManagerComponent.sSingleton;
			if (camera != null && camera.pMainCameraEye != null && camera.pMainCameraEye.isActiveAndEnabled)
			{
				Vector2 offset = camera.pMainCameraEye.transform.position - camera.transform.position;
				if ((offset != Vector2.zero) != shown_shake_)
				{
					shown_shake_ = !shown_shake_;
					Console.WriteLine("[camera] frame " + frame + (shown_shake_ ? " shakes: eyes moved by (" + Number(offset.x) + ", " + Number(offset.y) + ")" : " settles"));
				}
			}
		}
		#endregion
	}
}
