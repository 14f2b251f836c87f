-- object
-- Body {DbConnectionInfo, UserPkId}: the current cashier day (ConfigModel's CashierDocumentDate and CashierStatus).
SELECT CashierDocumentDate, CashierStatus FROM CashierDay ORDER BY CashierDocumentDate DESC, PkId DESC LIMIT 1;
