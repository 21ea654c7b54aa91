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

        /// <summary>A heater value by name (e.g. "EnvHeaterStatus", "TrayOverTemp").</summary>
        object GetSpecialProperty(string PropertyName);

        void SetSpecialProperty(string PropertyName, object Value);

        void doTemperature(double Temperature);
    }
}
