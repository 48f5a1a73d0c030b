using System.Windows.Controls;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using System;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Diagnostics;
using System.Windows.Data;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// A sample of validating rule used by when a model provides <see cref="IGetValidationMessages"/>.
    /// </summary>
    public class ModelValidationRule : System.Windows.Controls.ValidationRule
    {
        private BindingGroup ourBindingGroup;
        private IGetValidationMessages validator;

        public ModelValidationRule()
        {
            ValidatorFactoryMethod = ModelValidatorFactory.MakeEngine;
        }

        /// <summary>
        /// Gets or sets the validator factory, which takes a scenario and hands back an appropriate
        /// validator for that scenario.
        /// </summary>
        public Func<ScenarioModel, IGetValidationMessages> ValidatorFactoryMethod { get; set; }

        /// <summary>
        /// After determining whether a binding expression is valid, from
        /// whatever rule applies for this binding expression, use our 
        /// validator to find the messages that would describe the validity
        /// of the model or touch's the data contexts' validity.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value is BindingGroup)
            {
                // A binding group forces later runs to the committed value step, because messages
                // come from the model after the value is written.
                ValidationStep = ValidationStep.CommittedValue;
                ourBindingGroup = (BindingGroup)value;
                return ValidateBindingGroup(ourBindingGroup);
            }
            else if (value is BindingExpression)
            {
                var expression = (BindingExpression)value;
                var messages = GetMessagesFor(expression);
                // A null collection means no messages and so a valid result.
                return messages == null 
                    ? ValidationResult.ValidResult
                    : new ValidationResult(false, messages);
            }
            Trace.TraceError("ModelValidationRule requires ValidationStep==CommittedValue " +
                             "on normal binding or ConvertedProposedValue on binding group; " +
                             "{0} is causing us to get passed a {1}.",
                ValidationStep,
                value == null ? "null" : value.GetType().Name);
            // An unexpected input is traced and treated as valid, so it never blocks the user.
            return ValidationResult.ValidResult;
        }

        private ValidationResult ValidateBindingGroup(BindingGroup bindingGroup)
        {
            var expressions = bindingGroup.BindingExpressions.OfType<BindingExpression>();
            var allMessages = new List<Message>();
            Trace.TraceInformation("validation: {0}.ValidateBindingGroup called", GetType().Name);

            foreach (var expression in expressions)
            {
                TraceExpression(expression);

                // Adding this rule to every binding in the group lets each field revalidate later
                // on its own.
                if (!expression.ParentBinding.ValidationRules.Contains(this))
                {
                    Trace.TraceInformation("validation: ... inserting ourself as a rule.", GetType().Name);
                    expression.ParentBinding.ValidationRules.Add(this);
                }

                var messages = GetMessagesFor(expression);
                if (messages != null)
                {
                    allMessages.AddRange(messages);
                    var error = new ValidationError(this, expression)
                    {
                        ErrorContent = messages
                    };
                    // Each failing field is marked by itself, so its own control shows its
                    // messages as well as the group result.
                    Validation.MarkInvalid(expression, error);
                }
            }
            return allMessages.Count > 0 
                ? new ValidationResult(false, new MessageCollection(allMessages))
                : ValidationResult.ValidResult;
        }

        [Conditional("TRACE")]
        public void TraceExpression(BindingExpression expression)
        {
            string propertyName;
            var source = expression.GetFinalBindingSource(out propertyName);
            Trace.TraceInformation("validation: Considering expression binding to to {0}.{1}",
                source, propertyName);
        }

        private MessageCollection GetMessagesFor(BindingExpression expression)
        {
            string propertyName;
            var source = expression.GetFinalBindingSource(out propertyName);
            Trace.TraceInformation("validation: getting messages for {0}.{1}",
                source, propertyName);
            
            return GetMessagesFor(source, propertyName);
        }

        private MessageCollection GetMessagesFor(object source, string propertyName)
        {
            // Redirections are followed first, so messages come from the final target and
            // property.
            ChasesValidationTargets.ChaseTarget(ref source, ref propertyName);

            // Sources outside a scenario get no messages.
            if (!(source is BelongsToScenario)) return null;            
            MakeValidatorIfRequired(source);
            return validator.GetMessagesFor(source, propertyName);
        }

        /// <summary>sets up our validator if we don't have one, using the
        /// <see cref="ModelValidatorFactory"/> to get the right validator for the source.
        /// </summary>
        /// <param name="source"></param>
        private void MakeValidatorIfRequired(object source)
        {
            // The validator is built from the first source's model and kept; later sources from
            // another model reuse it.
            if (validator == null)
            {
                // The cast assumes the model of a BelongsToScenario is a ScenarioModel.
                ScenarioModel tree = (ScenarioModel) ((BelongsToModel) source).Model;
                // This calls ValidatorFactoryMethod, which defaults to the model factory.
                validator = ValidatorFactoryMethod(tree);
            }
        }

        /// <summary>
        /// Some validation targets refer to other validation targets;
        /// we use this class to process validation targets until it
        /// finds a target that isn't one of those or doesn't currently
        /// have a value.  <para />
        ///
        /// For example, imagine that Disk1[OutputFile] refers to the
        /// <see cref="BelongsToRegion"/> that contains its designation,
        /// Disk1.[OutputFile] -> Region("R1")[Designation] -> R1.  If we
        /// asked for the messages for "Disk1[OutputFile]", we actually
        /// want to get the messages for Region("R1")[Designation]; so,
        /// we need to hide this logic in here somewhere - it's kind of
        /// a terrible time warp that will work if and only if the
        /// <see cref="BelongsToRegion"/> is in fact set to be able to
        /// tell us its designation.
        /// </summary>
        public class ChasesValidationTargets : IChangeTheValidationTarget
        {
            private bool keepGoing;

            private object target;
            private string propertyName;

            public static void ChaseTarget(ref object target, ref string propertyName)
            {
                var worker = new ChasesValidationTargets(target, propertyName);
                target = worker.target;
                propertyName = worker.propertyName;
            }

            private ChasesValidationTargets(object initialTarget, string initialPropertyName)
            {
                target = initialTarget;
                propertyName = initialPropertyName;
                Chase();
            }


            private void Chase()
            {
                do
                {
                    if (!(target is INeedIndirectValidation)) break;

                    // The flag is cleared before each call; the loop goes on only if the target
                    // called SetNewTarget, so a target that answers with itself loops forever.
                    keepGoing = false;
                    ((INeedIndirectValidation)target).GetNewTarget(propertyName, this);

                } while (keepGoing);
            }

            void IChangeTheValidationTarget.SetNewTarget(object newTarget, string newPropertyName)
            {
                Trace.TraceInformation("validator redirecting to {0}.{1}", newTarget, newPropertyName);
                target = newTarget;
                propertyName = newPropertyName;
                keepGoing = true;
            }
        }
    }
}
