/*
 * While the profile database field Normal Logo holds 0, shows the corrupted logo, prompt and fog,
 * then sets the field to 1 so later start screens show the normal ones. Awake creates the
 * StartScreenLogo record, with the field at 0, when the record is missing.
 */
using UnityEngine;
using Priterix.King;
using Priterix.Narrative;
using Valrarel.DB;

namespace Priterix.Home
{
	public class StartScreenLogoChanger : MonoBehaviour
	{
		[SerializeField]
		GameObject normal_logo_;
		[SerializeField]
		GameObject corruption_logo_;
		[SerializeField]
		GameObject press_key_normal_;
		[SerializeField]
		GameObject press_key_corrupt_;
		[SerializeField]
		GameObject start_fogs_;
		SpriteRenderer[] start_fogs_sprite_;

		// DB STUFF
		Record record_;
		Field field_;
		DataBase db_;

		void Awake()
		{
			// Inactive children are included, so fog sprites that start disabled are toggled too.
			start_fogs_sprite_ = start_fogs_.GetComponentsInChildren<SpriteRenderer>(true);

			db_ = ProfileDataComponent.sSingleton.pDB;
			record_ = db_.QueryByName("StartScreenLogo");
			
           
            if (record_ == null)
			{
				record_ = db_.AddRecord("StartScreenLogo");
                record_.AddField(
                              field_ = new Field("Normal Logo").SetInt(0));
			}
		}

		void Start()
		{
			if (record_ != null)
			{
				// The field is looked up by name again, so it is also found when Awake got an
				// existing record.
				field_ = record_.pFields
				.Find((f) => { return f.pName == "Normal Logo"; });

				int current_logo = field_.GetInt();
				if (current_logo == 0)
				{
					CorruptLogo(corruption:true);
					field_.SetInt(1);
				}
				else
				{
					CorruptLogo(corruption: false);
				}
			}
		}
		void CorruptLogo(bool corruption)
		{
			corruption_logo_.SetActive(corruption);
			normal_logo_.SetActive(!corruption);
			press_key_corrupt_.SetActive(corruption);
			press_key_normal_.SetActive(!corruption);

            for (int i = 0; i < start_fogs_sprite_.Length; i++)
            {
                start_fogs_sprite_[i].enabled = corruption;
            }
		}
		
	}
}
