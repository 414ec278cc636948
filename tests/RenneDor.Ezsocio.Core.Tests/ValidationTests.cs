/*
 * Checks BusinessBase validation with Enterprise Library validator attributes and copying the
 * results into an MVC ModelStateDictionary.
 */
using System.Linq;
using System.Web.Mvc;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using RenneDor.Ezsocio.Core.Service;
using RenneDor.Ezsocio.Core.Validations;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    public class Account : BusinessBase
    {
        [NotNullValidator]
        public string Email { get; set; }

        [StringLengthValidator(3, 8)]
        public string Nick { get; set; }
    }

    public class ValidationTests
    {
        [Fact]
        public void ValidAccountHasNoResults()
        {
            // An empty string passes NotNullValidator, and a three-character nick is within 3 to
            // 8.
            var account = new Account { Email = "", Nick = "abc" };
            Assert.True(account.Validate<Account>());
            // On success ValidationResults stays null rather than empty.
            Assert.Null(account.ValidationResults);
            Assert.Equal("abc", account.GetPropertyValue("Nick"));
        }

        [Fact]
        public void InvalidAccountPutsEachResultInTheModelState()
        {
            // Email is null and the nick has 11 characters, so both properties fail.
            var account = new Account { Nick = "toolongnick" };
            Assert.False(account.Validate<Account>());
            Assert.Equal(new[] { "Email", "Nick" }, account.ValidationResults.Select(r => r.Key).OrderBy(k => k));

            var modelState = new ModelStateDictionary();
            modelState.AttachValidationErrors(account.ValidationResults);
            Assert.False(modelState.IsValid);
            // Each result goes to the model state entry keyed by its property name.
            Assert.Single(modelState["Email"].Errors);
            Assert.Contains("Nick", modelState["Nick"].Errors[0].ErrorMessage);
            // Two characters is below the minimum of 3.
            Assert.False(new Account { Email = "a", Nick = "ab" }.Validate<Account>());
        }
    }
}
