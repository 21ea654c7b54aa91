using TalnoZa.ViewModel;
using XFE.Client.Domain.Assay;
using Xunit;

namespace TalnoZaServices.Tests
{
    public class WellTests
    {
        /// <summary>Moving the mouse over a well marks it hovered and leaves it in the calculation.</summary>
        [Fact]
        public void MouseOverMarksTheWellHoveredAndKeepsItIncluded()
        {
            var well = new WellViewModel(new XfeAssay(), new Well(0, 0));

            well.OnMouseOverCommand.Execute(null);

            Assert.False(well.IsExcluded);
            Assert.True(well.IsHover);
        }
    }
}
