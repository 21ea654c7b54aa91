namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>
    /// The prompts the tests send; the host looks their text up by name (and name + "_Title"). PortASuccess to
    /// PortDSuccess follow each other (InjectionTest adds the port index).
    /// </summary>
    public enum TestMessageID
    {
        YesNoCode,
        PortASuccess,
        PortBSuccess,
        PortCSuccess,
        PortDSuccess,
        AlreadyInsertedCartridge,
        BLOCK_DOOR,
        UNLOCK_DOOR,
        ABORT_REMOVE_LID
    }
}
