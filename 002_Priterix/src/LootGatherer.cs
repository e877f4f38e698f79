using Priterix.DivineRelic;
using ZenraRen;
using UnityEngine;

public class lootgatherer : HFSMComponent
{
    protected override void Initialization()
    {
    }
}
