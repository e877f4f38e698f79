/*
 * While an idle runs, this keeps a database record listing this object's record-based mental
 * packages, and it deletes the record when the idle ends.
 */
using UnityEngine;
using Valrarel.DB;
using Priterix.King;

namespace Priterix.Narrative
{
	public class IdleMentalTextRecordSetterComponent : MonoBehaviour
	{
		[SerializeField] RecordBasedMentalPackageEnum[] records_;

		public void OnIdleStart_EventHandler(object sender, object parameter)
		{
			// The name is unique per component instance, which lets OnIdleEnd find and remove
			// exactly this record.
			Record record = new Record ("MentalRecord - " + this.GetInstanceID().ToString());
			Field tagField = new Field ("Tag");
			tagField.SetString ("NoSave");
			record.AddField (tagField);
			for (int index = 0; index < records_.Length; ++index)
			{
				Field field = new Field ("MentalRecordEnum");
				field.SetEnum (records_ [index]);
				record.AddField (field);
			}

			ProfileDataComponent.sSingleton.pDB.AddRecord (record);
		}

		public void OnIdleEnd_EventHandler(object sender, object parameter)
		{
			// Removes every record with this name, so repeated starts without an end are all
			// cleared at once.
			ProfileDataComponent.sSingleton.pDB.RemoveRecordsWhere (r => r.pName == "MentalRecord - " + this.GetInstanceID().ToString());
		}
	}
}
