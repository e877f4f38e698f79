/*
 * A Unity-serializable pair of an integer code and a name. The constructor fixes the code, while
 * pName can change the name later.
 */
using System;
using UnityEngine;

namespace ZenraRen
{
    [Serializable]
    public class GlobalExposedFieldSaveObject
    {
        [SerializeField]
        private int code_;

        [SerializeField]
        private string name_;

        public GlobalExposedFieldSaveObject(int code, string name)
        {
            code_ = code;
            name_ = name;
        }

        public int pCode { get { return code_; } }
        public string pName { get { return name_; } set { name_ = value; } }
    }
}
