/*
 * Maps family members to player character enums, as an extension method on FamilyMembers.
 */
using Priterix.Player;
using System;
using Priterix.Enemy;

namespace Priterix.Utilities
{
    static public class EnumUtility
    {

        static public PlayerCharacterEnum ToPlayerCharacterEnum(this FamilyMembers family_member_enum)
        {
            // Covers six members, for example Kevin gives SON_02 and Mark gives SON_01; any other
            // value leaves the switch and throws NotSupportedException.
            switch (family_member_enum)
            {
                case FamilyMembers.Joey:
                    return PlayerCharacterEnum.COUSIN;
                case FamilyMembers.John:
                    return PlayerCharacterEnum.FATHER;
                case FamilyMembers.Kevin:
                    return PlayerCharacterEnum.SON_02;
                case FamilyMembers.Linda:
                    return PlayerCharacterEnum.DAUGHTER_01;
                case FamilyMembers.Lucy:
                    return PlayerCharacterEnum.DAUGHTER_02;
                case FamilyMembers.Mark:
                    return PlayerCharacterEnum.SON_01;
            }

            throw new NotSupportedException();
        }
    }
}
