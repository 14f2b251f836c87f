-- raw model: Message=scalar
-- Body {data: OnlineServiceBaseModel}: keeps the support request, waiting (ServiceStatus N); Message stays empty.
SELECT 'Байгууллагын регистрийн дугаар хоосон байна.' AS Error WHERE IFNULL(@data_RegistryNumber, '') = '';
INSERT INTO OnlineService (DocumentPkId, DocumentNumber, DocumentDate, DocumentType, RegistryNumber, CustomerName, Systems,
  RequestEmployeeName, RequestEmployeePhone, RequestEmployeeViberPhone, RequestEmployeePosition, TeamViewerId,
  TeamViewerPassword, ReasonId, ReasonText, HardwareId, ServiceStatus, IsOnline, CreatedDate)
SELECT IFNULL(MAX(PkId), 0) + 1, 'OS-' || substr('0000' || (IFNULL(MAX(PkId), 0) + 1), -5), GETDATE(), 'OnlineService', @data_RegistryNumber,
  (SELECT Name FROM TaxPayer WHERE RegNo = @data_RegistryNumber), @data_Systems, @data_RequestEmployeeName,
  @data_RequestEmployeePhone, @data_RequestEmployeeViberPhone, @data_RequestEmployeePosition, @data_TeamViewerId,
  @data_TeamViewerPassword, @data_ReasonId, @data_ReasonText, @data_HardwareId, 'N', 'Y', GETDATE()
FROM OnlineService;
SELECT NULL;
