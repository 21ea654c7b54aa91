using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>A move of one axis: where to, whether errors are shown, whether to home first and to check the tray.</summary>
    public class MoveInfo
    {
        public MoveInfo(MotorAxis axis, MotorPosition positionToGo, bool displayErrors = false, bool homeBeforeMove = false, bool checkTrayContent = false)
        {
            Axis = axis;
            PositionToGo = positionToGo;
            DisplayErrors = displayErrors;
            HomeBeforeMove = homeBeforeMove;
            CheckTrayContent = checkTrayContent;
        }

        public MotorAxis Axis { get; set; }

        public MotorPosition PositionToGo { get; set; }

        public bool DisplayErrors { get; set; }

        public bool HomeBeforeMove { get; set; }

        public bool CheckTrayContent { get; set; }
    }
}
