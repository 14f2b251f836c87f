-- scalar
-- Body {DbConnectionInfo, ObjectType, ObjectPkId}: an organization or a customer by its PkId, as JSON.
SELECT CASE @ObjectType
  WHEN 'Organization' THEN (SELECT json_object('PkId', PkId, 'Id', Id, 'Name', Name, 'RegistryNumber', RegistryNumber,
       'UserPkId', UserPkId, 'Mobile', Mobile, 'IsVatPayer', IsVatPayer, 'Email', Email, 'Address', Address)
       FROM Organization WHERE PkId = @ObjectPkId)
  WHEN 'Customer' THEN (SELECT json_object('PkId', PkId, 'Id', Id, 'Name', Name, 'RegistryNumber', RegistryNumber,
       'IsCitizen', IsCitizen, 'OrganizationPkId', OrganizationPkId, 'Address', Address, 'PhoneNumber', PhoneNumber,
       'Mobile', Mobile, 'Email', Email) FROM Customer WHERE PkId = @ObjectPkId)
  END;
