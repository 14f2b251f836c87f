-- list
-- Body {connectionInfo, retailPkId}: the banks the store takes card payments of, as payment lines to fill.
SELECT b.PkId AS BankPkId, b.Id AS BankId, b.Name AS BankName, b.Name, 'BANK' AS PaymentType, 0.0 AS Amount, 'Y' AS IsPayment
FROM RetailBank r JOIN Bank b ON b.PkId = r.BankPkId
WHERE r.RetailPkId = @retailPkId AND r.Status = 'Y' AND IFNULL(b.ActiveStatus, 'Y') = 'Y'
ORDER BY b.PkId;
