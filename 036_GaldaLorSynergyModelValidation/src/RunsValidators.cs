/*
 * Finds the validators whose Target type fits an object's runtime type and collects their
 * messages. All validation methods share GetValidatorsForType, which caches its filter per type.
 */
namespace GaldaLor.Synergy.Model.Validation
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;

  public class RunsValidators
  {
    private readonly IEnumerable<IValidate> validators;
    private readonly IEnumerable<INeedManualControlOverRevalidation> inquisitiveValidators;
    private readonly Dictionary<Type, IEnumerable<IValidate>> cachedValidatorsByType;

    public IEnumerable<IValidate> Validators
    {
      get { return this.validators; }
    }

    public IEnumerable<INeedManualControlOverRevalidation> InquisitiveValidators
    {
      get { return this.inquisitiveValidators; }
    }

    /// <summary>
    /// Copying to a list means later changes to the caller's sequence go unseen.
    /// </summary>
    public RunsValidators(IEnumerable<IValidate> validators)
    {
      this.validators = validators.ToList();
      this.inquisitiveValidators = this.validators.OfType<INeedManualControlOverRevalidation>().ToList();
      this.cachedValidatorsByType = new Dictionary<Type, IEnumerable<IValidate>>();
    }

    public IEnumerable<Message> ValidateSingleProperty(object member, string propertyName)
    {
      IEnumerable<IValidate> validators = this.GetValidatorsForType(member.GetType());

      // A null name runs every validator for the type; otherwise only validators tied to that
      // exact property name run.
      if (propertyName != null)
        validators = validators.OfType<IValidateSpecificProperty>()
                               .Where(v => v.PropertyName == propertyName);
      
      return validators.SelectMany(v => v.GetMessages(member));
    }
    
    public IEnumerable<Message> Validate(IEnumerable collection)
    {
      List<object> members = collection.Cast<object>().ToList();
      // Collecting into a list runs every validator now, while ValidateOne stays lazy.
      return members.SelectMany(this.ValidateOne).ToList();
    }

    public IEnumerable<Message> ValidateOne(object member)
    {
      return this.GetValidatorsForType(member.GetType())
                 .SelectMany(v => v.GetMessages(member));
    }

    public IEnumerable<IValidate> GetValidatorsForType(Type type)
    {
      // The cache stores the deferred query, so each enumeration re-tests Target; a base class or
      // interface Target also matches.
      if (!this.cachedValidatorsByType.ContainsKey(type))
        this.cachedValidatorsByType[type] = this.validators.Where(v => v.Target.IsAssignableFrom(type));

      return this.cachedValidatorsByType[type];
    }
  }
}
