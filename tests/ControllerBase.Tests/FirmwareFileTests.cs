using XFE.Client.Domain;
using Xunit;

namespace ControllerBase.Tests
{
    /// <summary>Firmware files are named after the board's part number and the hardware and software revision.</summary>
    public class FirmwareFileTests
    {
        private readonly TestController controller = new TestController(8, 12, 2.05, 1.10);

        [Fact]
        public void PartNumberAndRevisionComeFromTheFileName()
        {
            Assert.Equal("101565251", controller.GetPartNumberFromS19FileName(@"C:\firmware\101565-251_H2_S07.s19"));
            Assert.Equal(2.07, controller.GetRevisionFromS19FileName("101565-251_H2_S07.s19"), 6);
        }

        [Fact]
        public void ShortNamesGiveNoPartNumberAndRevisionZero()
        {
            Assert.Equal("", controller.GetPartNumberFromS19FileName("101565-25.s19"));
            Assert.Equal(0, controller.GetRevisionFromS19FileName("101565-251_H2.s19"));
        }

        [Theory]
        [InlineData("101565-251_H2_S07.s19", BoardAddress.MotorBoard, true)]   // motor board file at or above its minimum
        [InlineData("101565-251_H2_S04.s19", BoardAddress.MotorBoard, false)]  // below the motor board minimum 2.05
        [InlineData("101567-251_H1_S20.s19", BoardAddress.MotorBoard, false)]  // EO file offered to the motor board
        [InlineData("101567-251_H1_S20.s19", BoardAddress.EOBoard2, true)]     // EO file for an EO board
        [InlineData("101565-251_H2_S07.s19", BoardAddress.EOBoard1, false)]    // motor board file offered to an EO board
        [InlineData("101567-251_H1_S05.s19", BoardAddress.EOBoard1, false)]    // below the EO minimum 1.10
        public void FileMustSuitTheBoardAndItsMinimumFirmware(string file, BoardAddress board, bool compatible)
        {
            Assert.Equal(compatible, controller.IsFirmwareCompatible(file, board));
        }
    }
}
