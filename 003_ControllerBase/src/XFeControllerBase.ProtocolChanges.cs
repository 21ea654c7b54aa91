/*
 * Lets a running assay protocol be edited while it runs, using a queue-then-apply scheme.
 * AskForProtocolChange checks each request against the current instruction, the loop counter and
 * pending requests, then appends accepted ones to _listOfProtocolChanges without touching the
 * protocol. DoProtocolChanges later walks that list in order and applies each pending request to
 * _runningProtocolList, setting _ChangingProtocol for the whole pass so that new requests wait
 * until it finishes. Instruction positions are 1-based while list indices are 0-based, so the
 * helpers subtract one before indexing. RunProtocol wraps the protocol worker, pausing the time
 * service around it outside simulation mode.
 */
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Instrument.Controller;
using System.Linq;
using ElvaVio.Util;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Client.Domain.Assay.Protocol;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        /// <summary>
        /// Returns 0 to decline a request and otherwise 1, except for some InsertPause requests,
        /// which return a packed word. The argument must be an XFEProtocolInstructionChangeRequest,
        /// or the cast throws. An accepted request is only queued here, and nothing checks whether
        /// an equal request is already queued.
        /// </summary>
        public short AskForProtocolChange(object Request)
        {
 
            // The default accept code. Only the InsertPause branches below replace it with the
            // packed instruction index and cycle.
            short ReturnValue = 1;

            XFEProtocolInstructionChangeRequest xfeRequest = (XFEProtocolInstructionChangeRequest)Request;
            // Marks the request as pending so that DoProtocolChanges will pick it up once it is
            // queued.
            xfeRequest.ChangeDone = false;
            // While DoProtocolChanges is applying changes, this loop polls the flag. The handle is
            // reset before each wait, so an earlier signal cannot end the wait at once, and the
            // flag is checked again at least every 200 ms.
            while(_ChangingProtocol)
            {
                _waitHandle.Reset();
                _waitHandle.WaitOne(200);
            }
            
            // -1 means "the current instruction" and is replaced with its 1-based Position. All
            // later checks compare against this resolved value.
            if(xfeRequest.InstructionIndex == -1)
            {
                xfeRequest.InstructionIndex = _runningCurrentInstruction.Position;
            }
            switch (xfeRequest.Type)
            {
                case ProtocolChangeType.Delete:
                    //we can delete anything after the equilibration instruction
                    if (xfeRequest.InstructionIndex <= 1)
                        return 0;
                    // Gets the protocol length the queued changes will produce. Pending inserts
                    // add one, pending deletes subtract one, and pending modifications and applied
                    // changes do not count. Example: 5 instructions plus one pending insert gives
                    // 6, so index 6 passes (5 >= 6 is false) and index 7 is declined (6 >= 6).
                    int CountProtocolInstructions = _runningProtocolList.Count;

                    //we should take into account previous request
                    foreach (var item in _listOfProtocolChanges)
                    { 
                        if(item.ChangeDone == false)
                        {
                            if(item.Type == ProtocolChangeType.Insert)
                                CountProtocolInstructions++;
                            if(item.Type == ProtocolChangeType.Delete)
                                CountProtocolInstructions--;
                        }
                    }

                    if (xfeRequest.InstructionIndex - 1 >= CountProtocolInstructions)
                        return 0;
                    break;
                // Insert needs a position strictly after the running instruction. Example: with
                // the current Position at 3, index 3 is declined and index 4 is accepted. No upper
                // bound is checked here.
                case ProtocolChangeType.Insert:
                    //if it's trying to insert instruction at current instruction or any before it then decline
                    if (xfeRequest.InstructionIndex <= _runningCurrentInstruction.Position)
                        return 0;
                    break;
                // Modify requests before the running instruction are declined. Requests on the
                // running instruction get the stricter checks below, and later instructions go to
                // the else branch.
                case ProtocolChangeType.Modify:
                    //if it's trying to modify an instruction passed then decline
                    if (xfeRequest.InstructionIndex < _runningCurrentInstruction.Position)
                        return 0;
                    //If it's trying to modify the current instruction then decline if it's port change which means
                    //if the injection has been done then no changes are allowed , otherwise we accept and ask processor to stop and reset
                    if (xfeRequest.InstructionIndex == _runningCurrentInstruction.Position)
                    {
                        // On the running instruction, port changes and measure toggles are always
                        // declined.
                        if (xfeRequest.ModificationType == ModificationType.ChangePorts)
                            return 0;
                        if (xfeRequest.ModificationType == ModificationType.DoMeasure)
                            return 0;
                        //check the num cycle
                        if (xfeRequest.ModificationType == ModificationType.NumCycle)
                        {
                            // The new cycle count must cover the cycle in progress. Example:
                            // Counter 2 with a requested count of 2 gives 3 > 2, so it is
                            // declined, while a requested count of 3 is accepted.
                            if (_currentProtocolItemStatus.LoopStatus[0].Counter + 1 > (int)xfeRequest.Parameter )
                                return 0;
                            else if ((int)xfeRequest.Parameter == 0)
                            {
                                // A count of zero is accepted only if some instruction still
                                // loops, either a measurement with LoopCount > 0 or an injection
                                // with LoopCount > 0 that measures afterwards.
                                bool ContinueProtocol = false;
                                foreach (var item in _runningProtocolList)
                                {
                                    if (item is MeasurementInstruction)
                                    {
                                        if(((MeasurementInstruction)item as MeasurementInstruction).LoopCount > 0)
                                        {
                                            ContinueProtocol = true;
                                            break;
                                        }
                                    }
                                    else if (item is InjectionInstruction)
                                    {
                                        if (((InjectionInstruction)item as InjectionInstruction).LoopCount > 0 && ((InjectionInstruction)item as InjectionInstruction).MeasureAfterInjection)
                                        {
                                            ContinueProtocol = true;
                                            break;
                                        }
                                    }
                                    // This check sits inside the loop, so it runs after every
                                    // item. The first item that does not qualify ends the request
                                    // with 0, which means acceptance depends on the first list
                                    // item qualifying.
                                    if (ContinueProtocol == false)
                                        return 0;
                                }
                                
                            }


                        }
                        else if (xfeRequest.ModificationType == ModificationType.InsertPause)
                        {
                            // A pause Parameter of -1 means "pause at the current point". The code
                            // resolves it either to the running cycle or to the next instruction
                            // that measures. Parameter must hold a boxed int for the unboxing
                            // casts to succeed.
                            bool ContinueProtocol = false;
                            if ((int)xfeRequest.Parameter == -1)
                            {
                                if (_runningCurrentInstruction is MeasurementInstruction)
                                {
                                    //we are asking for current cycle 
                                    xfeRequest.Parameter = _currentProtocolItemStatus.LoopStatus[0].Counter;
                                    // Packs the instruction index and the cycle into the return
                                    // word through MakeWord. The byte casts keep only the low 8
                                    // bits, so an index of 300 becomes 44.
                                    byte temp1 = (byte)xfeRequest.InstructionIndex;
                                    byte temp2 = (byte)((int)xfeRequest.Parameter);
                                    ReturnValue = temp1.MakeWord(temp2);
                                }
                                else if (_runningCurrentInstruction is InjectionInstruction)
                                {
                                    if(!(_runningCurrentInstruction as InjectionInstruction).MeasureAfterInjection)
                                    {
                                        // An injection that does not measure afterwards has no
                                        // cycle to pause in, so the pause moves forward to a later
                                        // instruction.
                                        ContinueProtocol = true;
                                    }
                                    else
                                    {
                                        //we are asking for current cycle 
                                        xfeRequest.Parameter = _currentProtocolItemStatus.LoopStatus[0].Counter;
                                        byte temp1 = (byte)xfeRequest.InstructionIndex;
                                        byte temp2 = (byte)((int)xfeRequest.Parameter);
                                        ReturnValue = temp1.MakeWord(temp2);

                                    }

                                }
                                else
                                {
                                    ContinueProtocol = true;
                                }

                                // Because Position is 1-based, starting i at Position begins the
                                // scan at the instruction after the current one. Example: with the
                                // current Position at 3, i starts at 3, the fourth instruction. If
                                // that instruction is a measurement, InstructionIndex becomes 4
                                // and Parameter becomes 0.
                                if(ContinueProtocol)
                                {
                                    for (int i = _runningCurrentInstruction.Position; i < _runningProtocolList.Count; i++)
                                    {
                                        if(_runningProtocolList[i] is MeasurementInstruction)
                                        {
                                            xfeRequest.Parameter = 0;
                                            xfeRequest.InstructionIndex = i + 1;
                                            break;
                                        }
                                        else if (_runningProtocolList[i] is InjectionInstruction)
                                        {
                                            xfeRequest.Parameter = 0;
                                            xfeRequest.InstructionIndex = i + 1;
                                            break;
                                        }
                                    }
                                    // If no later measurement or injection exists, Parameter stays
                                    // -1. ReturnValue then stays 1, and the request is still
                                    // queued with Parameter -1.
                                    if ((int)xfeRequest.Parameter >= 0)
                                    {
                                        byte temp1 = (byte)xfeRequest.InstructionIndex;
                                        byte temp2 = (byte)((int)xfeRequest.Parameter);
                                        ReturnValue = temp1.MakeWord(temp2);
                                    }
                                }

                                
                            }


                        }
                    }
                    else
                    {
                        //it's a previous instruction must check the even of changing num of circle
                        if (xfeRequest.ModificationType == ModificationType.NumCycle)
                        {
                            // This branch handles instructions after the running one, because
                            // earlier ones were declined above. Setting a count to zero is
                            // accepted only if another instruction will still loop once queued
                            // cycle changes are counted. Any other modification here is accepted
                            // unchecked.
                            if( (int)xfeRequest.Parameter == 0)
                            {
                                //loop throughout to check if there is no other loop
                                bool ContinueProtocol = false;
                                foreach (var item in _runningProtocolList)
                                {
                                    if (item is MeasurementInstruction)
                                    {
                                        int NumOfCircle = (item as MeasurementInstruction).LoopCount; //normal case
                                        int CircleInstructionIndex = (item as MeasurementInstruction).Position;
                                        //check the modification list for any changes in the num of circles
                                        foreach (var item2 in _listOfProtocolChanges)
                                        {
                                            // The loop does not break, so the last NumCycle entry
                                            // for that position wins, whether applied or pending.
                                            // Example: LoopCount 3 with queued changes of 5 and
                                            // then 0 gives 0.
                                            if (item2.InstructionIndex == CircleInstructionIndex && item2.ModificationType == ModificationType.NumCycle)
                                            {
                                                NumOfCircle = (int)item2.Parameter;
                                            }
                                        }
                                        // The instruction being zeroed is excluded, so it cannot
                                        // count as the loop that keeps the protocol going.
                                        if (NumOfCircle > 0 
                                            && xfeRequest.InstructionIndex != CircleInstructionIndex)//avoid the one we are modifying which is not 0
                                        {
                                            ContinueProtocol = true;
                                            break;
                                        }
                                    }
                                    else if (item is InjectionInstruction)
                                    {
                                        int NumOfCircle = (item as InjectionInstruction).LoopCount; //normal case
                                        int CircleInstructionIndex = (item as InjectionInstruction).Position;
                                        //check the modification list for any changes in the num of circles
                                        foreach (var item2 in _listOfProtocolChanges)
                                        {
                                            if (item2.InstructionIndex == CircleInstructionIndex && item2.ModificationType == ModificationType.NumCycle)
                                            {
                                                NumOfCircle = (int)item2.Parameter;
                                            }
                                        }
                                        // An injection counts as looping only if it also measures
                                        // afterwards, the same rule the current-instruction branch
                                        // uses.
                                        if (NumOfCircle > 0 
                                            && (item as InjectionInstruction).MeasureAfterInjection
                                            && xfeRequest.InstructionIndex != CircleInstructionIndex)//avoid the one we are modifying which is not 0
                                        {
                                            ContinueProtocol = true;
                                            break;
                                        }
                                    }
                                }
                                if (ContinueProtocol == false)
                                {
                                    return 0;
                                }
                            }
                        }
                    }
                    break;
            }
            // Queued in arrival order. DoProtocolChanges applies requests in this same order, so
            // the indices of later requests assume earlier ones have already been applied.
            _listOfProtocolChanges.Add(xfeRequest);
            return ReturnValue;
        }

        /// <summary>
        /// Applies each queued request whose ChangeDone is false, in list order, and then marks it
        /// done. When ModificationOnly is true, inserts, deletes and modifications of other
        /// instructions are skipped and stay pending, so a later full call can apply them.
        /// </summary>
        private void DoProtocolChanges(bool ModificationOnly = false)
        {
            ///we need to in a critical code
            _ChangingProtocol = true;
            try
            {
            // Holds the current positions of the instructions inserted during this pass. Later
            // inserts and deletes shift these positions. Example: an insert at 4 gives [4], an
            // insert at 2 then gives [5,2], and a delete at 5 leaves [2].
            List<int> InstructionActualPosition = new List<int>();
            //to handle the length we havge to store the deleted and inserted
            for (int i = 0; i < _listOfProtocolChanges.Count(); i++)
            {
                XFEProtocolInstructionChangeRequest CR = _listOfProtocolChanges[i];
                if (CR.ChangeDone == false)
                {
                    switch (CR.Type)
                    {
                        // A skipped Delete uses continue, which leaves the switch and also skips
                        // the ChangeDone assignment at the end of the loop body, so the request
                        // stays pending.
                        case ProtocolChangeType.Delete:
                            if (ModificationOnly == true)
                                continue;
                            DeleteInstruction(CR.InstructionIndex);
                            // Positions above the deleted one move down by one, and a tracked
                            // insert at exactly that position is dropped from the list.
                            int pos = -1;
                            for (int j = 0; j < InstructionActualPosition.Count(); j++ )
                            {
                                if (InstructionActualPosition[j] == CR.InstructionIndex)
                                {
                                    pos = j;
                                }
                                else if (InstructionActualPosition[j] > CR.InstructionIndex)
                                    InstructionActualPosition[j]--;
                            }
                            if(pos >= 0)
                                InstructionActualPosition.RemoveAt(pos);
                            break;
                        // Existing tracked positions at or above the insert point move up by one
                        // before the new position is added, mirroring how InsertInstruction
                        // renumbers the running list.
                        case ProtocolChangeType.Insert:
                            if (ModificationOnly == true)
                                continue;
                            InsertInstruction(CR.InstructionIndex, (InstructionBase)CR.Parameter);
                            for (int j = 0; j < InstructionActualPosition.Count(); j++)
                            {
                                if (InstructionActualPosition[j] >= CR.InstructionIndex)
                                    InstructionActualPosition[j]++;
                            }
                            InstructionActualPosition.Add(CR.InstructionIndex);
                            break;
                        case ProtocolChangeType.Modify:
                            // In modification-only mode, only changes to the running instruction
                            // are applied.
                            if (ModificationOnly == true && CR.InstructionIndex != _runningCurrentInstruction.Position)
                                continue;
                            // A modification that targets an instruction inserted in this pass is
                            // marked done without being applied.
                            foreach(var item in InstructionActualPosition)
                            {
                                if(item == CR.InstructionIndex)
                                {
                                    CR.ChangeDone = true;
                                }
                            }
                            if (CR.ChangeDone)
                                continue;
                            switch (CR.ModificationType)
                            {
                                case ModificationType.Name:
                                    // The 1-based InstructionIndex is converted to a list index.
                                    _runningProtocolList[CR.InstructionIndex - 1].InstructionName = (string)CR.Parameter;
                                    break;
                                // Always targets the first list element. If that element is not a
                                // CalibrationInstruction, the as-cast yields null and the
                                // assignment throws.
                                case ModificationType.Equilibrate:
                                    (_runningProtocolList[0] as XFE.Client.Domain.Assay.Protocol.CalibrationInstruction).EqualibrateAfterCalibrate = (bool)CR.Parameter;
                                    break;
                                // For injections, a positive count also turns on measuring after
                                // the injection and a zero count turns it off. Instructions of
                                // other types are left unchanged, but the request is still marked
                                // done.
                                case ModificationType.NumCycle:
                                    TraceHelper.WriteInfo("ControllerBase.DoProtocolChanges; Changing Num Cycle to {0}", (int)CR.Parameter);
                                    if (_runningProtocolList[CR.InstructionIndex - 1] is MeasurementInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as MeasurementInstruction).LoopCount = (int)CR.Parameter;
                                    }
                                    else if (_runningProtocolList[CR.InstructionIndex - 1] is InjectionInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).LoopCount = (int)CR.Parameter;
                                        if ((int)CR.Parameter > 0)
                                            (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).MeasureAfterInjection = true;
                                        else
                                            (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).MeasureAfterInjection = false;

                                    }

                                    break;
                                // Applies only to injections. For any other instruction type the
                                // request is marked done with no effect.
                                case ModificationType.DoMeasure:
                                    if(_runningProtocolList[CR.InstructionIndex - 1] is InjectionInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).MeasureAfterInjection = (bool)CR.Parameter;
                                    }
                                    break;
                                case ModificationType.MixDuration:
                                    if (_runningProtocolList[CR.InstructionIndex - 1] is MeasurementInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as MeasurementInstruction).MixTime = (TimeSpan)CR.Parameter;
                                    }
                                    else if (_runningProtocolList[CR.InstructionIndex - 1] is InjectionInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).MixTime = (TimeSpan)CR.Parameter;
                                    }
                                    break;
                                case ModificationType.WaitDuration:
                                    if (_runningProtocolList[CR.InstructionIndex - 1] is MeasurementInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as MeasurementInstruction).WaitTime = (TimeSpan)CR.Parameter;
                                    }
                                    else if (_runningProtocolList[CR.InstructionIndex - 1] is InjectionInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).WaitTime = (TimeSpan)CR.Parameter;
                                    }
                                    break;
                                case ModificationType.MeasureDuration:
                                    if (_runningProtocolList[CR.InstructionIndex - 1] is MeasurementInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as MeasurementInstruction).MeasureTime = (TimeSpan)CR.Parameter;
                                    }
                                    else if (_runningProtocolList[CR.InstructionIndex - 1] is InjectionInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).MeasureTime = (TimeSpan)CR.Parameter;
                                    }
                                    break;
                                case ModificationType.ChangePorts:
                                    if (_runningProtocolList[CR.InstructionIndex - 1] is InjectionInstruction)
                                    {
                                        (_runningProtocolList[CR.InstructionIndex - 1] as InjectionInstruction).AssociatedPorts = (List<PortLocations>)CR.Parameter;
                                    }
                                    break;
                                // For command edits, Parameter holds the command index and
                                // Parameter2 holds the new command, duration or target index.
                                // Insert skips instructions that are not custom cycles, while the
                                // other three use an as-cast and throw on such instructions.
                                case ModificationType.InsertCommand:
                                    InsertCommandInInstruction(CR.InstructionIndex, (int)CR.Parameter, (InstrumentCommandBase)CR.Parameter2);
                                    break;
                                case ModificationType.DeleteCommand:
                                    DeleteCommandInInstruction(CR.InstructionIndex, (int)CR.Parameter);
                                    break;
                                case ModificationType.ModifyCommand:
                                    ModifyCommandInInstruction(CR.InstructionIndex, (int)CR.Parameter, (TimeSpan)CR.Parameter2);
                                    break;
                                case ModificationType.MoveCommand:
                                    MoveCommandInInstruction(CR.InstructionIndex, (int)CR.Parameter, (int)CR.Parameter2);
                                    break;
                                // Only logged here, because the running list has no pause entry to
                                // change.
                                case ModificationType.InsertPause:
                                    TraceHelper.WriteInfo("ControllerBase.DoProtocolChanges; Inserting pause at {0}", (int)CR.Parameter);
                                    break;
                            }
                            break;
                    }
                    // Reached only through break. The continue paths above skip it, so those
                    // requests stay pending or were already marked done.
                    CR.ChangeDone = true;

                }
            }

            }
            finally
            {
                _ChangingProtocol = false;
            }
        }
        /// <summary>
        /// Converts to a 0-based instruction index for the helper, which takes list indices.
        /// </summary>
        private void InsertCommandInInstruction(int InstructionPosition, int CommandPosition, InstrumentCommandBase NewCommand)
        {
            InsertCommandInCustomCycleInstruction(InstructionPosition - 1, CommandPosition, NewCommand);
        }
        /// <summary>
        /// Renumbers the commands between the old and new slots and then moves the command in the
        /// list. Example: moving 1 to 3 decrements IndexPosition 2 and 3 to 1 and 2, and the moved
        /// command gets 3. Moving 3 to 1 increments 1 and 2 to 2 and 3. The moved command is never
        /// renumbered in the loop, because its IndexPosition equals OldCommandPosition.
        /// </summary>
        private void MoveCommandInInstruction(int InstructionPosition, int OldCommandPosition, int NewCommandPosition)
        {
            foreach (var item in (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands)
            {
                if (NewCommandPosition > OldCommandPosition)
                {
                    if (item.IndexPosition > OldCommandPosition && item.IndexPosition <= NewCommandPosition)
                    {
                        item.IndexPosition--;
                    }
                }
                else
                {
                    //Change Two Command
                    if (item.IndexPosition >= NewCommandPosition && item.IndexPosition < OldCommandPosition)
                    {
                        item.IndexPosition++;
                    }
                }
            }
            // Treats IndexPosition as equal to the list index. After RemoveAt, Insert at
            // NewCommandPosition places the command at that final index.
            InstrumentCommandBase cmd = (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands[OldCommandPosition];
            (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands.RemoveAt(OldCommandPosition);
            cmd.IndexPosition = NewCommandPosition;
            //Insert in the new position
            (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands.Insert(NewCommandPosition, cmd);
        }
        /// <summary>
        /// Replaces only the duration of the command at that list index.
        /// </summary>
        private void ModifyCommandInInstruction(int InstructionPosition, int CommandPosition, TimeSpan NewDuration)
        {
            (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands[CommandPosition].Duration = NewDuration;
        }
        /// <summary>
        /// Later commands have their IndexPosition lowered before the removal, so that
        /// IndexPosition still equals the list index afterwards.
        /// </summary>
        private void DeleteCommandInInstruction(int InstructionPosition, int CommandPosition)
        {
            //we have todo the re-indexing first
            foreach (var item in (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands)
            {
                if (item.IndexPosition > CommandPosition)
                {
                    item.IndexPosition--;
                }
            }

            (_runningProtocolList[InstructionPosition - 1] as CustomCycleInstruction).InstrumentCommands.RemoveAt(CommandPosition);
        }

        /// <summary>
        /// Removes list index Position-1 and then closes the gap. Example: deleting 3 from
        /// positions 1 to 5 renumbers 4 and 5 to 3 and 4.
        /// </summary>
        private void DeleteInstruction(int Position)
        {
            _runningProtocolList.RemoveAt(Position - 1);

            //set the position 
            foreach (InstructionBase item in _runningProtocolList)
            {
                if (item.Position >= Position)
                {
                    item.Position--;
                }
            }
        }
        /// <summary>
        /// Existing positions are shifted before the new item is added. Shifting afterwards would
        /// also bump the new item, whose Position is set to this same value. Example: inserting at
        /// 3 into positions 1 to 4 makes the old 3 and 4 into 4 and 5, and the new item gets 3.
        /// </summary>
        private void InsertInstruction(int Position, InstructionBase NewInstruction)
        {
            //set the position 
            foreach (InstructionBase item in _runningProtocolList)
            {
                if (item.Position >= Position)
                {
                    item.Position++;
                }
            }

            InsertInstructionInRunningProtocol(Position - 1, NewInstruction);
        }

        /// <summary>
        /// Rebuilds the running list by appending each source instruction in order, so positions
        /// run 1..n. Calibration instructions are always given Position 1, and any instruction of
        /// another type is not added.
        /// </summary>
        private void PrepareRunningProtocolList(List<InstructionBase> ProtocolList)
        {
            _runningProtocolList.Clear();
            foreach (InstructionBase item in ProtocolList)
            {
                InsertInstructionInRunningProtocol(_runningProtocolList.Count, item);
            }

        }

        /// <summary>
        /// Adds a new instance built from the given instruction. Any Position at or past the end
        /// appends with Position Count+1, and any other Position inserts at that index with
        /// Position set to the index plus one.
        /// </summary>
        private void InsertInstructionInRunningProtocol(int Position, InstructionBase NewInstruction)
        {
            if (NewInstruction is CalibrationInstruction)
            {
                CalibrationInstruction tempInstruction = new CalibrationInstruction(NewInstruction as CalibrationInstruction);
                tempInstruction.Position = 1;
                // A calibration instruction keeps Position 1 wherever it is placed.
                if (Position >= _runningProtocolList.Count)
                {
                    _runningProtocolList.Add(tempInstruction);
                }
                else
                    _runningProtocolList.Insert(Position, tempInstruction);
            }
            else if (NewInstruction is MeasurementInstruction)
            {
                MeasurementInstruction tempInstruction = new MeasurementInstruction(NewInstruction as MeasurementInstruction);
                tempInstruction.Position = _runningProtocolList.Count + 1;
                if (Position >= _runningProtocolList.Count)
                {
                    tempInstruction.Position = _runningProtocolList.Count + 1;
                    _runningProtocolList.Add(tempInstruction);
                }
                else
                {
                    tempInstruction.Position = Position + 1;
                    _runningProtocolList.Insert(Position, tempInstruction);
                }
            }
            else if (NewInstruction is InjectionInstruction)
            {
                InjectionInstruction tempInstruction = new InjectionInstruction(NewInstruction as InjectionInstruction);
                if (Position >= _runningProtocolList.Count)
                {
                    tempInstruction.Position = _runningProtocolList.Count + 1;
                    _runningProtocolList.Add(tempInstruction);
                }
                else
                {
                    tempInstruction.Position = Position + 1;
                    _runningProtocolList.Insert(Position, tempInstruction);
                }
            }
            else if (NewInstruction is CustomCycleInstruction)
            {
                CustomCycleInstruction tempInstruction = new CustomCycleInstruction(NewInstruction as CustomCycleInstruction);
                if (Position >= _runningProtocolList.Count)
                {
                    tempInstruction.Position = _runningProtocolList.Count + 1;
                    _runningProtocolList.Add(tempInstruction);
                }
                else
                {
                    tempInstruction.Position = Position + 1;
                    _runningProtocolList.Insert(Position, tempInstruction);
                }
            }
        }

        /// <summary>
        /// Takes a 0-based instruction index. An instruction that is not a custom cycle is left
        /// unchanged.
        /// </summary>
        private void InsertCommandInCustomCycleInstruction(int InstructionPosition, int Position, InstrumentCommandBase NewCommand)
        {
            if (!(_runningProtocolList[InstructionPosition] is CustomCycleInstruction))
                return;
            (_runningProtocolList[InstructionPosition] as CustomCycleInstruction).InsertCommand(Position, NewCommand);
        }
        /// <summary>
        /// The time service is stopped only outside simulation mode and only if it was running. It
        /// is restarted in finally only when this call stopped it. Exceptions from the worker are
        /// published as errors and not rethrown, so callers see a normal return.
        /// </summary>
        public virtual void RunProtocol(Object Protocol)
        {
            Boolean TimeServiceRunning = false;
            try
            {
                if (!SimulationMode)
                {
                    if (XfeHelper.IsTimeServiceRunning())
                    {
                        TimeServiceRunning = true;
                        XfeHelper.StopTimeService();
                    }
                }

                RunProtocolWorker(Protocol);


            }
            catch (Exception e)
            {

                //Log the error and set the status
                ControllerCommunication.PublishError("ControllerBase.RunProtocol; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
            }
            finally
            {

                if (!SimulationMode)
                {
                    if (TimeServiceRunning)
                        XfeHelper.StartTimeService();
                }
            }
        }

        /// <summary>
        /// The base version always reports false, and derived controllers can override it.
        /// </summary>
        public virtual Boolean PreRunProtocolTests()
        {
            return false;
        }

    }
}
