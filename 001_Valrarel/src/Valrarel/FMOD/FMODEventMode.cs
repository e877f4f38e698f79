/*
 * Holds one two-value option list for the FMOD audio layer.
 */
namespace Valrarel.FMOD
{
    /// <summary>
    /// Capacidad de un evento de utilizar un evento directo de FMOD o un asset 
    /// </summary>
    public enum FMODEventMode
    {
        Direct,
        Asset,
    }
}
