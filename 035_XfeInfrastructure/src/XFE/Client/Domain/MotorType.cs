namespace XFE.Client.Domain
{
    public enum MotorType
    {
        ELECTRIC
    }
}
