-- none
-- Body {DbConnectionInfo, OrganizationPkId, DocumentPkId}: an unpaid invoice the organization issued or received
-- becomes cancelled (C).
SELECT 'Төлөгдөөгүй нэхэмжлэл олдсонгүй.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM InvoiceDocumentList
                  WHERE DocumentPkId = @DocumentPkId AND PaymentStatus = 'S'
                    AND (OrganizationPkId = @OrganizationPkId
                         OR CustomerRegistryNumber = (SELECT RegistryNumber FROM Organization WHERE PkId = @OrganizationPkId)));
UPDATE IssuedInvoiceHeader SET PaymentStatus = 'C', ModifiedBy = @DbConnectionInfo_LoggedUserId, ModifiedDate = GETDATE()
WHERE DocumentPkId = @DocumentPkId;
