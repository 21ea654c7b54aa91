namespace XFE.Client.Domain
{
    /// <summary>The kind of probe motor, which decides the Z currents.</summary>
    public enum MotorType
    {
        Advanced_I,
        Advanced_I_New,
        ELECTRIC,
        Fe96,
        Fe96_New,
        Hercules,
        STEPPER_MOTOR,
        /// <summary>No type chosen: the current one stays.</summary>
        none
    }
}
