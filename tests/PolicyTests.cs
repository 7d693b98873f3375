/*
 * Tests reading, validating and writing back policy documents, plus the required fields of Product
 * and PolicyChannel and a misconfigured version attribute. PolicyJson builds a valid baseline with
 * one operating system workflow, one rule and an Any/Any procedure. Each failure case mutates a
 * fresh copy of that baseline and expects exactly one error message. Validate deserializes the
 * JSON into the requested type and runs DataAnnotations with validateAllProperties, so the
 * attributes on properties run. It returns the messages, and an empty list means the document is
 * valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CertifiedVersionEngine.DataModel.Enums;
using CertifiedVersionEngine.DataModel.Exceptions;
using CertifiedVersionEngine.DataModel.HttpApi;
using CertifiedVersionEngine.DataModel.Utils;
using CertifiedVersionEngine.DataModel.Validators;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CertifiedVersionEngine.DataModel.Tests
{
    public class PolicyTests
    {
        /// <summary>
        /// The Any/Any default procedure that ValidatePolicyAttribute requires in every PolicyFail
        /// rule.
        /// </summary>
        private const string AnyAny = "{'licenseModel':'any','licenseType':'any'}";

        /// <summary>
        /// The workflowName parameter lets tests build a name that is invalid for the section, or
        /// borrow the workflow array for the database server section.
        /// </summary>
        private static JObject PolicyJson(string workflowName = "Windows")
        {
            return JObject.Parse(@"{
                'productId': '0f8fad5b-d9cb-469f-a165-70867728950e',
                'productName': 'Product',
                'productVersion': '1.2.3',
                'channel': 'release',
                'operatingSystemPolicy': [ { 'WorkflowName': '" + workflowName + @"', 'Rules': [ {
                    'RuleName': 'rule-1',
                    'Expression': 'input1.MajorVersionNumber >= 10',
                    'Actions': { 'OnFailure': { 'Name': 'PolicyFail', 'Context': {
                        'policyFailProcedures': ""{'procedures':[" + AnyAny + @"]}"" } } } } ] } ]
            }");
        }

        private static List<string> Validate<T>(string json, out T document)
        {
            document = JsonConvert.DeserializeObject<T>(json);
            var results = new List<ValidationResult>();
            // The boolean result is ignored because callers compare the returned message lists.
            Validator.TryValidateObject(document, new ValidationContext(document), results, validateAllProperties: true);
            return results.Select(x => x.ErrorMessage).ToList();
        }

        private static void SetProcedures(JObject policy, params string[] procedures)
        {
            // The path reaches the first rule of the first operating system workflow, and the
            // whole procedures array is replaced with a new JSON string.
            policy.SelectToken("operatingSystemPolicy[0].Rules[0].Actions.OnFailure.Context")["policyFailProcedures"] =
                "{'procedures':[" + string.Join(",", procedures) + "]}";
        }

        [Fact]
        public void PolicyReadsValidatesAndWritesBack()
        {
            var errors = Validate(PolicyJson().ToString(), out Policy policy);

            Assert.Empty(errors);
            // The JSON sets no mute time, so this value comes from Policy itself.
            Assert.Equal(2592000, policy.NotificationMuteTimeInSeconds);
            Assert.Equal(Channel.Release, policy.Channel);
            Assert.Equal(new Version(1, 2, 3), policy.ProductVersion);
            // Serializing the policy writes the channel back in the same lowercase form it was
            // read in.
            Assert.Equal("release", (string)JObject.Parse(JsonConvert.SerializeObject(policy))["channel"]);
        }

        [Fact]
        public void BrokenPolicyFailsWithItsMessage()
        {
            // Every case breaks one thing only, so the single expected message also shows that the
            // rest of the document still validates.
            var cases = new List<(Action<JObject> Break, string Message)>
            {
                (p => p["productId"] = "0F8FAD5B-D9CB-469F-A165-70867728950E", Constants.ProductIdRegExErrorMessage),
                (p => p["productVersion"] = "1.2",
                 "'ProductVersion' must be a valid, 3-part version; e.g. '1.2.3.4' is a valid, 4-part version"),
                (p => p["operatingSystemPolicy"] = new JArray(), "'OperatingSystemPolicy' cannot be null or empty"),
                (p => p["operatingSystemPolicy"] = PolicyJson("Linux")["operatingSystemPolicy"],
                 "'WorkflowName' \"Linux\" must be one of \"Windows\""),
                (p => p["operatingSystemPolicy"][0]["Rules"] = new JArray(), Constants.NoRulesErrorMessage),
                (p => ((JArray)p["operatingSystemPolicy"][0]["Rules"]).Add(p["operatingSystemPolicy"][0]["Rules"][0]),
                 Constants.PolicyRuleUuidErrorMessage),
                (p => SetProcedures(p, "{'licenseModel':'subscription','licenseType':'any'}"),
                 Constants.ProceduresDefaultLicenseTypeErrorMessage),
                (p => SetProcedures(p, AnyAny, "{'licenseModel':'questKey','licenseType':'term'}",
                                    "{'licenseModel':'questKey','licenseType':'term'}"),
                 Constants.ProceduresDistinctLicenseTypesErrorMessage),
            };

            foreach (var (breakPolicy, message) in cases)
            {
                var json = PolicyJson();
                breakPolicy(json);
                Assert.Equal(new[] { message }, Validate(json.ToString(), out Policy _));
            }
        }

        [Fact]
        public void DatabasePolicyWithOracleWorkflowValidates()
        {
            var json = PolicyJson();
            // The workflow name used here must be a DatabaseServerWorkflow member for this section
            // to validate.
            json["databaseServerPolicy"] = PolicyJson("Oracle")["operatingSystemPolicy"];

            Assert.Empty(Validate(json.ToString(), out Policy _));
        }

        [Fact]
        public void ProductAndPolicyChannelRequireTheirFields()
        {
            // Required rejects the empty name string, and only that field is reported.
            Assert.Equal(new[] { "The Name field is required." },
                         Validate("{'name':'','clientId':'client'}", out Product _));
            Assert.Equal(new[] { "The Channel field is required." }, Validate("{}", out PolicyChannel _));
        }

        [Fact]
        public void VersionWithFivePartsIsAConfigurationError()
        {
            // System.Version holds at most four parts, so five is a configuration error that
            // throws instead of returning a validation result.
            var attribute = new ValidateVersionAttribute { NumberOfParts = 5 };

            Assert.Throws<ValidateVersionAttributeException>(
                () => attribute.GetValidationResult(new Version(1, 2, 3, 4), new ValidationContext(new object())));
        }
    }
}
