-- scalar
-- Body {DbConnectionInfo, CustomerId}: Y when the organization of that registry number pays VAT, else N.
SELECT IFNULL((SELECT IsVatPayer FROM Organization WHERE RegistryNumber = @CustomerId), 'N');
