namespace XFE.Client.Domain
{
    /// <summary>The kind of probe motor, which decides the Z currents.</summary>
    public enum MotorType
    {
        ELECTRIC,
        STEPPER_MOTOR
    }
}
