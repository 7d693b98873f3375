/*
 * Tests which procedure PolicyFailAction returns for a license. RunFailingRule builds a
 * single-rule workflow from JSON, registers the action bound to the given license, and feeds an
 * input whose version fails the rule. It then returns the action output cast to PolicyProcedure.
 * The main test runs four licenses against one shared list of four procedures. It also runs a list
 * that has no procedure fitting the license.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CertifiedVersionEngine.DataModel.Enums;
using CertifiedVersionEngine.DataModel.RulesEngine;
using CertifiedVersionEngine.DataModel.RulesEngine.Actions;
using Newtonsoft.Json;
using RulesEngine.Actions;
using RulesEngine.Models;
using Xunit;

namespace CertifiedVersionEngine.DataModel.Tests
{
    public class PolicyFailActionTests
    {
        /// <summary>
        /// procedures is inserted as comma-separated JSON objects into the procedures array; the
        /// doubled quotes in the verbatim string keep the whole context value as one JSON string.
        /// </summary>
        private static async Task<PolicyProcedure> RunFailingRule(string procedures, LicenseModel licenseModel,
                                                                  LicenseType licenseType)
        {
            var workflow = JsonConvert.DeserializeObject<WorkflowRules>(@"{
                'WorkflowName': 'Windows',
                'Rules': [ { 'RuleName': 'rule-1', 'Expression': 'input1.MajorVersionNumber >= 10',
                    'Actions': { 'OnFailure': { 'Name': 'PolicyFail', 'Context': {
                        'policyFailProcedures': ""{'procedures':[" + procedures + @"]}"" } } } } ]
            }");
            var settings = new ReSettings
            {
                CustomActions = new Dictionary<string, System.Func<ActionBase>>
                {
                    { PolicyFailAction.GetActionName(), () => new PolicyFailAction(licenseModel, licenseType) },
                },
            };
            // The global:: prefix is needed because the namespace
            // CertifiedVersionEngine.DataModel.RulesEngine would otherwise capture the name
            // RulesEngine here.
            var engine = new global::RulesEngine.RulesEngine(new[] { workflow }, settings);

            // 7 >= 10 is false, so the rule fails and its OnFailure action runs; Single also
            // asserts that there is exactly one rule result.
            var result = (await engine.ExecuteAllRulesAsync("Windows", new { MajorVersionNumber = 7 })).Single();

            Assert.False(result.IsSuccess);
            // A null exception shows the action completed, so Output holds its choice.
            Assert.Null(result.ActionResult.Exception);
            return (PolicyProcedure)result.ActionResult.Output;
        }

        [Fact]
        public async Task PicksTheProcedureThatBestFitsTheLicense()
        {
            const string procedures = "{'licenseModel':'any','licenseType':'any'}," +
                                      "{'licenseModel':'subscription','licenseType':'any'}," +
                                      "{'licenseModel':'any','licenseType':'term'}," +
                                      "{'licenseModel':'subscription','licenseType':'term'}";
            // Each tuple is the license followed by the expected procedure: an exact pair wins,
            // then a procedure matching only the model or only the type, and otherwise the Any/Any
            // default.
            var cases = new[]
            {
                (LicenseModel.Subscription, LicenseType.Term, LicenseModel.Subscription, LicenseType.Term),
                (LicenseModel.Subscription, LicenseType.PerpetualOnMaintenance, LicenseModel.Subscription, LicenseType.Any),
                (LicenseModel.QuestKey, LicenseType.Term, LicenseModel.Any, LicenseType.Term),
                (LicenseModel.QuestKey, LicenseType.PerpetualOffMaintenance, LicenseModel.Any, LicenseType.Any),
            };

            foreach (var (model, type, expectedModel, expectedType) in cases)
            {
                var procedure = await RunFailingRule(procedures, model, type);
                Assert.Equal((expectedModel, expectedType), (procedure.LicenseModel, procedure.LicenseType));
            }

            // Without a default, a license that matches nothing yields null output rather than an
            // exception; the action runs here without the validator, which would reject this list.
            Assert.Null(await RunFailingRule("{'licenseModel':'subscription','licenseType':'term'}",
                                             LicenseModel.QuestKey, LicenseType.Term));
        }
    }
}
