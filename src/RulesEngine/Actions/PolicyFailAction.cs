/*
 * A rules-engine action that reads a JSON list of procedures from its context and returns the one
 * that best fits the license model and type given at construction. It keeps a procedure only if
 * its model and type each equal the configured value or Any, then ranks those kept so exact
 * matches come before partial ones. A both-Any procedure comes last. Two static methods supply the
 * action name and the context key under which it is registered and given its data.
 */
using System.Linq;
using System.Threading.Tasks;
using CertifiedVersionEngine.DataModel.Enums;
using Newtonsoft.Json;
using RulesEngine.Actions;
using RulesEngine.Models;

namespace CertifiedVersionEngine.DataModel.RulesEngine.Actions
{
    public class PolicyFailAction : ActionBase
    {
        /// <summary>
        /// Configured license model and type, fixed per instance, that every procedure is matched
        /// against.
        /// </summary>
        private readonly LicenseModel _licenseModel;
        private readonly LicenseType _licenseType;

        public PolicyFailAction(LicenseModel licenseModel, LicenseType licenseType)
        {
            _licenseModel = licenseModel;
            _licenseType = licenseType;
        }

        /// <summary>
        /// Returns the same string as Constants.PolicyFailActionName.
        /// </summary>
        public static string GetActionName()
        {
            return "PolicyFail";
        }

        /// <summary>
        /// Returns the context key holding the serialized procedures, the same string as
        /// Constants.PolicyFailActionContext.
        /// </summary>
        public static string GetContextName()
        {
            return "policyFailProcedures";
        }

        public override ValueTask<object> Run(ActionContext context, RuleParameter[] ruleParameters)
        {
            // The context value must be a JSON string that deserializes into PolicyProcedures, and
            // it is parsed again on every run.
            var policyFailProcedures = context.GetContext<string>(GetContextName());
            var procedures = JsonConvert.DeserializeObject<PolicyProcedures>(policyFailProcedures);

            // Filter example: with Subscription/Term configured, Subscription/Term,
            // Subscription/Any, Any/Term and Any/Any are kept, while QuestKey/Term and
            // Subscription/PerpetualOnMaintenance are dropped.
            return new ValueTask<object>(procedures.Procedures
                                                   .Where(x => (x.LicenseModel == LicenseModel.Any ||
                                                                x.LicenseModel == _licenseModel) &&
                                                               (x.LicenseType == LicenseType.Any ||
                                                                x.LicenseType == _licenseType))
                                                   .OrderBy(x =>
                                                   {
                                                       // A lower rank sorts first: 1 is an exact match, 2
                                                       // is the same model with Any type, 3 is Any model
                                                       // with the same type. OrderBy is stable, so ties
                                                       // keep list order.
                                                       if (x.LicenseModel == _licenseModel &&
                                                           x.LicenseType == _licenseType)
                                                           return 1;

                                                       if (x.LicenseModel == _licenseModel &&
                                                           x.LicenseType == LicenseType.Any)
                                                           return 2;

                                                       if (x.LicenseModel == LicenseModel.Any &&
                                                           x.LicenseType == _licenseType)
                                                           return 3;

                                                       // Only Any/Any is left in the filtered set at this
                                                       // point, so the default procedure is the last
                                                       // resort.
                                                       return 4;
                                                   })
                                                   .FirstOrDefault());
        }
    }
}
