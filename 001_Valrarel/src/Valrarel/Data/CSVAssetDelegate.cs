/*
 * Callback signature that passes a single CSVAsset to its handler.
 */
using UnityEngine;

namespace Valrarel.Data
{
    public delegate void CSVAssetDelegate(CSVAsset csv_asset);
}
