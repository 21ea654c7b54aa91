/*
 * Method attribute that carries a contract string and a ForceFullStates flag; it may be applied
 * several times to one method and is inherited, and the one-argument constructor passes false for
 * the flag.
 */
using System;

namespace TalnoZa.Annotations
{
  [AttributeUsageAttribute(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
  public sealed class ContractAnnotationAttribute : Attribute
  {
    public ContractAnnotationAttribute([NotNull] string contract)
      : this(contract, false)
    { }

    public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
    {
      Contract = contract;
      ForceFullStates = forceFullStates;
    }

    public string Contract { get; private set; }
    public bool ForceFullStates { get; private set; }
  }
}
