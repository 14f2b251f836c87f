-- none
-- Body {DbConnectionInfo, Organization}: the organization's settings (registry, name, contacts, VAT payer, stamp, logo).
SELECT 'Байгууллага олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM Organization WHERE PkId = @Organization_PkId);
UPDATE Organization SET RegistryNumber = @Organization_RegistryNumber, Name = @Organization_Name, Email = @Organization_Email,
  Mobile = @Organization_Mobile, Address = @Organization_Address, IsVatPayer = @Organization_IsVatPayer,
  FinancialStamp = @Organization_FinancialStamp, Logo = @Organization_Logo, ModifiedBy = @DbConnectionInfo_LoggedUserId,
  ModifiedDate = GETDATE()
WHERE PkId = @Organization_PkId;
