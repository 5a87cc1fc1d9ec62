namespace lanviNix
{
    /// <summary>
    /// Message kinds passed as modCommon.Msg's third argument; Msg reads it as the default button
    /// number, so each kind is the first button.
    /// </summary>
    public static class MsgIcon
    {
        public const int Information = 1;
    }
}
