-- raw model: Time=object, List=list
-- Body {StartDate, EndDate, DeviceCode, DeviceName, RegistryNumber}: the OnlineServiceModel of the company's requests
-- of those days, each with its status as text and the requester as OnlineEmployeeName.
SELECT t.Name AS CustomerName, t.RegNo AS RegistryNumber,
  (SELECT COUNT(*) FROM OnlineService WHERE ServiceStatus = 'N') AS Count,
  (SELECT COUNT(*) FROM OnlineService WHERE ServiceStatus = 'N') * 10 AS WaitingMinute,
  (SELECT COUNT(*) FROM OnlineService WHERE RegistryNumber = t.RegNo) AS TotalServiceCount
FROM TaxPayer t WHERE t.RegNo = @RegistryNumber;
SELECT *, RequestEmployeeName AS OnlineEmployeeName,
  CASE ServiceStatus WHEN 'N' THEN 'Хүлээгдэж буй' WHEN 'P' THEN 'Хийж эхэлсэн' WHEN 'C' THEN 'Хийж дууссан' END AS ServiceStatusStr
FROM OnlineService
WHERE RegistryNumber = @RegistryNumber
  AND (@StartDate IS NULL OR date(DocumentDate) >= date(@StartDate))
  AND (@EndDate IS NULL OR date(DocumentDate) <= date(@EndDate))
ORDER BY DocumentDate DESC, PkId DESC;
