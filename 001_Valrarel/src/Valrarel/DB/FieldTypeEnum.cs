/*
 * Lists the kinds of value a database field holds, starting with Null.
 */
using System;
using UnityEngine;

namespace Valrarel.DB
{
	public enum FieldTypeEnum
	{
        Null,
        Bool,
        Int,
        Float,
        String,
        Range,
        Enum,
    }
}
