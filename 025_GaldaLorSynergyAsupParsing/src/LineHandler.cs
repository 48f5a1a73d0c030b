namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Delegate for handling incoming ASUP text lines
    /// </summary>
    /// <param name="line">text passed in</param>
    public delegate void LineHandler( string line );
}
