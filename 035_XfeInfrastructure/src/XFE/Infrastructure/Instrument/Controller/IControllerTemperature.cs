/*
 * Declares the tray temperature contract: the heater switch and set point are settable, while the
 * target, tray, environment and last tray readings are read-only.
 */
namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The thermal tray: heater, set point and the temperatures read back.</summary>
    public interface IControllerTemperature
    {
        bool TrayHeaterStatus { get; set; }

        double TrayHeaterSetTemperature { get; set; }

        double CurrentTrayTargetTemperature { get; }

        double CurrentSampleTrayTemperature { get; }

        double CurrentEnvTemperature { get; }

        double LastTrayTemperature { get; }

        void InitTemperatures();

        void doTemperature(double Temperature);

        /// <summary>
        /// Returns object, so callers must cast the result to the type the named property holds.
        /// </summary>
        object GetSpecialProperty(string PropertyName);

        void SetSpecialProperty(string PropertyName, object Value);
    }
}
