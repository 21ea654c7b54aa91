using System;
using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>Tags a sub-controller with the board it drives and the controller contract it serves for that board.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ModelAttribute : Attribute
    {
        public ModelAttribute(BoardAddress Board, Type Contract)
        {
            this.Board = Board;
            this.Contract = Contract;
        }

        public BoardAddress Board { get; private set; }

        public Type Contract { get; private set; }
    }
}
