using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Validation;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;
using Xunit;

namespace SolmeVik.Tests.Framework
{
    public class ValidationTests
    {
        /// <summary>
        /// Rules are added in the constructor. Validation throws a single ValidationException
        /// listing every broken rule's message, not just the first. Rules given no message produce
        /// their own English text.
        /// </summary>
        private class Customer : BaseEntity
        {
            public long GroupPkId { get; set; }
            public decimal Qty { get; set; }
            public string Name { get; set; } = "";
            public string Email { get; set; } = "";
            public string RegistryNo { get; set; } = "";
            public int Age { get; set; }

            public Customer()
            {
                // ValidateId refuses 0, and ValidateNumber refuses 0 and negatives (see -2 below).
                AddRule(new ValidateId(nameof(GroupPkId), "Бүлэг сонгоогүй байна"));
                AddRule(new ValidateNumber(nameof(Qty), "Тоо хэмжээ 0 байна"));
                AddRule(new ValidateRequired(nameof(Name)));
                AddRule(new ValidateEmail(nameof(Email), "Имэйл буруу"));
                AddRule(new ValidateRegistryNumber(nameof(RegistryNo), "Регистр буруу"));
                AddRule(new ValidateRange(nameof(Age), 18, 99, ValidationOperator.GreaterThanEqual, ValidationDataType.Integer));
            }
        }

        /// <summary>
        /// A person's registry number is two letters and eight digits.
        /// </summary>
        private static Customer Valid() => new Customer { GroupPkId = 5, Qty = 1.5m, Name = "Бат", Email = "bat@example.mn", RegistryNo = "УБ12345678", Age = 30 };

        [Fact]
        public void ValidObjectsAndListsPass()
        {
            Assert.True(BusinessObjectValidator.Validate(Valid()));
            Assert.True(BusinessObjectValidator.Validate(new System.Collections.Generic.List<Customer> { Valid(), Valid() }));
        }

        [Fact]
        public void EachBrokenRuleIsReported()
        {
            var customer = new Customer { GroupPkId = 0, Qty = 0, Name = "", Email = "bat@", RegistryNo = "123", Age = 12 };

            var ex = Assert.Throws<ValidationException>(() => BusinessObjectValidator.Validate(customer));

            Assert.Contains("Бүлэг сонгоогүй байна", ex.Message);
            Assert.Contains("Тоо хэмжээ 0 байна", ex.Message);
            Assert.Contains("Name is mandatory", ex.Message);
            Assert.Contains("Имэйл буруу", ex.Message);
            Assert.Contains("Регистр буруу", ex.Message);
            Assert.Contains("Age must be between 18 and 99", ex.Message);
        }

        [Fact]
        public void OneBadLineFailsTheList()
        {
            var bad = Valid();
            bad.Qty = -2;

            // A list fails when any of its items fails.
            Assert.Throws<ValidationException>(() => BusinessObjectValidator.Validate(new System.Collections.Generic.List<Customer> { Valid(), bad }));
        }

        [Fact]
        public void OrganizationRegistryNumberHasSevenDigits()
        {
            var organization = Valid();
            organization.RegistryNo = "2012345";
            // The entity's own Validate returns false instead of throwing.
            Assert.True(organization.Validate());

            organization.RegistryNo = "20123456";
            Assert.False(organization.Validate());
        }
    }
}
