-- none
-- Body {DbConnectionInfo, Report}: keeps the invoice design the user's organization chose.
INSERT INTO InvoiceReport (OrganizationPkId, ReportId, Name, Report, CreatedBy, CreatedDate)
SELECT o.PkId, @Report_Id, @Report_Name, @Report, @DbConnectionInfo_LoggedUserId, GETDATE()
FROM Organization o WHERE o.UserPkId = @DbConnectionInfo_LoggedUserPkId;
