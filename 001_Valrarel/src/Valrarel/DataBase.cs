/*
 * Holds a small in-memory store of named records, each a list of typed fields. DataBase owns the
 * record list and exposes a read-only view of it. Records can be queried by predicate, by name
 * (first match wins) or by a "record/field" path string. Field is a tagged variant: type_ says
 * which backing slot holds the value, each typed setter sets the tag and the slot together, and
 * GetValue and SetValue(string) dispatch on the tag. Enum values share the int slot.
 */
using System;
using System.Collections.Generic;

using Valrarel.Data;

namespace Valrarel
{
    namespace DB
    {
        [Serializable]
        public class DataBase
        {
            /// <summary>
            /// Kept in insertion order. Names aren't checked for uniqueness, so every lookup by
            /// name returns the earliest matching record.
            /// </summary>
            [MementoField]
            [UnityEngine.SerializeField]
            private List<Record> records_;

            public DataBase()
            {
                records_ = new List<Record>();

                // AsReadOnly wraps records_ rather than copying it, so pRecords reflects later
                // additions and removals.
                pRecords = records_.AsReadOnly();
            }

            public System.Collections.ObjectModel.ReadOnlyCollection<Record> pRecords { get; private set; }

            /// <summary>
            /// No null or duplicate check; the same instance can be appended more than once.
            /// </summary>
            public void AddRecord(Record record)
            {
                records_.Add(record);
            }

            /// <summary>
            /// Creates an empty record with the given name, appends it and returns it so the caller
            /// can add fields.
            /// </summary>
            public Record AddRecord(string record_name)
            {
                var record = new Record(record_name);
                AddRecord(record);

                return record;
            }

            /// <summary>
            /// Removes a record from the list.
            /// </summary>
            /// <param name="record"></param>
            public void RemoveRecord(Record record)
            {
                // Removes the first occurrence found by Equals. Record doesn't override Equals, so
                // this compares references, and an absent record is ignored.
                records_.Remove(record);
            }

            /// <summary>
            /// Removes the collection of records from the list.
            /// </summary>
            /// <param name="records"></param>
            public void RemoveRecords(List<Record> records)
            {
                // Each entry removes at most one occurrence; entries not in the store are skipped.
                for (int i = 0; i < records.Count; ++i)
                {
                    records_.Remove(records[i]);
                }
            }

            /// <summary>
            /// Removes the Record in the given index.
            /// </summary>
            /// <param name="index"></param>
            public void RemoveRecordAt(int index)
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                records_.RemoveAt(index);
            }

            /// <summary>
            /// Removes all records that satisfies the given predicate.
            /// </summary>
            /// <param name="predicate"></param>
            public void RemoveRecordsWhere(Predicate<Record> predicate)
            {
                // Walks backward so RemoveAt doesn't shift records that haven't been tested yet.
                // With three records where indices 2 and 0 match, removing 2 first leaves index 0
                // still valid.
                for (int i = records_.Count - 1; i >= 0; --i)
                {
                    if (predicate(records_[i]))
                    {
                        records_.RemoveAt(i);
                    }
                }
            }

            /// <summary>
            /// Returns the first record with this name, or appends and returns a new empty one.
            /// Repeated calls with the same name return the same instance.
            /// </summary>
            public Record QueryOrCreate(string record_name)
            {
                var result = QueryByName(record_name);

                if (result == null)
                {
                    result = AddRecord(record_name);
                }

                return result;
            }

            public Record QueryByName(string record_name)
            {
                // String equality here is ordinal and case-sensitive.
                return QueryFirst(record => record.pName == record_name);
            }

            /// <summary>
            /// Linear scan in insertion order; returns null when nothing matches.
            /// </summary>
            public Record QueryFirst(Predicate<Record> predicate)
            {
                for (int i = 0; i < records_.Count; ++i)
                {
                    var record = records_[i];

                    if (predicate(record))
                    {
                        return record;
                    }
                }

                return null;
            }

            /// <summary>
            /// Returns a new list, so the caller may change it without affecting the store; with no
            /// matches it is empty, not null.
            /// </summary>
            public System.Collections.Generic.List<Record> Query(Predicate<Record> predicate)
            {
                var result_list = new List<Record>();

                for (int i = 0; i < records_.Count; ++i)
                {
                    var record = records_[i];

                    if (predicate(record))
                    {
                        result_list.Add(record);
                    }
                }

                return result_list;
            }

            /// <summary>
            /// Accepts "Record" or "Record/Field", and each part is trimmed. For example, "Player /
            /// Health" looks up record "Player", then its first field named "Health". The result is
            /// a Record, a Field or null, and a query with two or more slashes throws.
            /// </summary>
            public object Query(string query)
            {
                var records_or_fields = query.Split(new char[] { '/' });

                var record_name = records_or_fields[0].Trim();

                var record = QueryByName(record_name);

                if (records_or_fields.Length == 1)
                {
                    return record;
                }
                else if (records_or_fields.Length == 2)
                {
                    var field_name = records_or_fields[1].Trim();

                    // A missing record yields null rather than failing on pFields.
                    if (record == null)
                    {
                        return null;
                    }

                    // List.Find returns the first field with that name, or null when there is
                    // none.
                    var field = record.pFields.Find(f => f.pName == field_name);

                    return field;
                }
                else
                {
                    throw new System.Exception("Wrong query! '" + query + "'");
                }
            }
        }

        /// <summary>
        /// Only the slot that matches type_ is meaningful. Setting another type leaves the old
        /// slots holding stale values.
        /// </summary>
        [Serializable]
        public class Field // Field Name & Type & Value Variant
        {
            [MementoField]
            [UnityEngine.SerializeField]
            private string name_;
            [UnityEngine.SerializeField]
            [MementoField]
            private FieldTypeEnum type_;

            [UnityEngine.SerializeField]
            [MementoField]
            private bool bool_value_;
            [UnityEngine.SerializeField]
            [MementoField]
            private int int_value_;
            [UnityEngine.SerializeField]
            [MementoField]
            private float float_value_;
            [UnityEngine.SerializeField]
            [MementoField]
            private string string_value_;
            [UnityEngine.SerializeField]
            private RangeValue range_value_;


            /// <summary>
            /// A new field has type Null, so GetValue returns null and SetValue(string) throws
            /// until a typed setter assigns a type.
            /// </summary>
            public Field(string name)
            {
                name_ = name;
                type_ = FieldTypeEnum.Null;
            }

            public Field()
                : this(string.Empty) { }

            public string pName { get { return name_; } set { name_ = value; } }
            public FieldTypeEnum pType { get { return type_; } set { type_ = value; } }

            #region General

            /// <summary>
            /// Returns the value boxed. The Enum case returns the raw int, because this overload
            /// has no enum type to convert to.
            /// </summary>
            public object GetValue()
            {
                switch (type_)
                {
                    case FieldTypeEnum.Bool: { return GetBool(); }
                    case FieldTypeEnum.Enum: { return GetEnum(); }
                    case FieldTypeEnum.Float: { return GetFloat(); }
                    case FieldTypeEnum.Int: { return GetInt(); }
                    case FieldTypeEnum.Null: { return null; }
                    case FieldTypeEnum.Range: { return GetRange(); }
                    case FieldTypeEnum.String: { return GetString(); }

                    default: throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Parses the text according to the current type, so a typed setter must have run
            /// first. For example, an Int field given "42" stores 42. Parse errors propagate as
            /// exceptions.
            /// </summary>
            public Field SetValue(string value)
            {
                switch (type_)
                {
                    case FieldTypeEnum.Bool: { return SetBool(value); }
                    case FieldTypeEnum.Enum: { return SetEnum(value); }
                    case FieldTypeEnum.Float: { return SetFloat(value); }
                    case FieldTypeEnum.Int: { return SetInt(value); }
                    case FieldTypeEnum.String: { return SetString(value); }
                    case FieldTypeEnum.Range: { return SetRange(value); }
                    case FieldTypeEnum.Null: { throw new Exception("Setting in null mode isn't supported!"); }

                    default: throw new NotImplementedException();
                }
            }

            #endregion

            #region Bool

            public Field SetBool(bool value)
            {
                type_ = FieldTypeEnum.Bool;

                bool_value_ = value;

                return this;
            }

            public Field SetBool(string value)
            {
                type_ = FieldTypeEnum.Bool;

                // Boolean.Parse accepts "true" or "false" in any letter case and throws
                // FormatException otherwise.
                bool_value_ = Boolean.Parse(value);

                return this;
            }

            public bool GetBool() { return bool_value_; }

            #endregion

            #region Int

            public Field SetInt(int value)
            {
                type_ = FieldTypeEnum.Int;

                int_value_ = value;

                return this;
            }

            public Field SetInt(string value)
            {
                type_ = FieldTypeEnum.Int;

                // Int32.Parse uses the current culture and throws FormatException or
                // OverflowException on bad input.
                int_value_ = Int32.Parse(value);

                return this;
            }

            public int GetInt() { return int_value_; }

            #endregion

            #region Float

            public Field SetFloat(float value)
            {
                type_ = FieldTypeEnum.Float;

                float_value_ = value;

                return this;
            }

            public Field SetFloat(string value)
            {
                type_ = FieldTypeEnum.Float;

                // Single.Parse uses the current culture, so the accepted decimal separator depends
                // on the machine's settings.
                float_value_ = Single.Parse(value);

                return this;
            }

            public float GetFloat() { return float_value_; }

            #endregion

            #region Range

            public Field SetRange(RangeValue value)
            {
                type_ = FieldTypeEnum.Range;

                range_value_ = value;

                return this;
            }

            public Field SetRange(string value)
            {
                type_ = FieldTypeEnum.Range;

                // Parsing is left to RangeValue.Set on the value already stored, rather than
                // building a new one.
                range_value_.Set(value);

                return this;
            }

            public RangeValue GetRange() { return range_value_; }

            #endregion

            #region String

            public Field SetString(string value)
            {
                type_ = FieldTypeEnum.String;

                string_value_ = value;

                return this;
            }

            public string GetString() { return string_value_; }

            #endregion

            #region Enum

            public Field SetEnum(Enum value)
            {
                type_ = FieldTypeEnum.Enum;

                // ChangeType keeps the boxed enum as it is; the cast then unboxes it to int, which
                // only succeeds for enums whose underlying type is int.
                int_value_ = (int)Convert.ChangeType(value, value.GetType());

                return this;
            }

            public Field SetEnum(string value)
            {
                type_ = FieldTypeEnum.Enum;

                // The text must be the numeric value, such as "2", not a member name.
                int_value_ = Int32.Parse(value);

                return this;
            }

            public Enum GetEnum(Type enum_type)
            {
                // A numeric string makes Enum.Parse return that value even when no member of
                // enum_type defines it. For example, int_value_ 2 gives the member whose value is
                // 2.
                var value = Enum.Parse(enum_type, int_value_.ToString(), false) as Enum;

                return value;
            }

            public int GetEnum() { return int_value_; }

            #endregion

        }

        /// <summary>
        /// A named, ordered list of fields. pFields exposes the live list, so callers can edit
        /// fields directly.
        /// </summary>
        [Serializable] // Record Name & Field N-List
        public class Record
        {
            [UnityEngine.SerializeField]
            [MementoField]
            private string name_;
            [MementoField]
            [UnityEngine.SerializeField]
            private List<Field> fields_;

            public Record()
                : this(string.Empty) { }

            public Record(string name)
            {
                name_ = name;
                // 5 is only the initial capacity; the list grows as needed.
                fields_ = new List<Field>(5);
            }

            public string pName { get { return name_; } set { name_ = value; } }
            public List<Field> pFields { get { return fields_; } }

            /// <summary>
            /// Returns this so calls chain, as in record.AddField(a).AddField(b). Field names
            /// aren't checked, so lookups find the first field with a name.
            /// </summary>
            public Record AddField(Field field)
            {
                fields_.Add(field);

                return this;
            }
        }
    }
}
