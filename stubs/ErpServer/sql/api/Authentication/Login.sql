-- model: User=object, Menus=list, MenuPermissions=list, Configurations=list, Constants=list, CodeEditConfigs=list, CodeEditProperties=list, Greetings=list, ServerDate=scalar, UserInfoKey=scalar, Token=scalar, LicenseWarning=scalar
-- Signs in a User row (Id and Password of CurrentUser) and answers the UserInfoModel; the menus are those of the app
-- (DbConnectionInfo.SystemName), the permissions those of the user's group. The AdditionalModel comes from
-- sql/Authentication/AdditionalModel/<SystemName>.sql when there is one.
SELECT 'Нэвтрэх нэр эсвэл нууц үг буруу байна.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM [User] WHERE Id = @CurrentUser_Id COLLATE NOCASE AND Password = @CurrentUser_Password);
SELECT 'Хэрэглэгч түгжигдсэн байна.' AS Error FROM [User] WHERE Id = @CurrentUser_Id COLLATE NOCASE AND IsLocked = 'Y';

SELECT *, NULL AS Password FROM [User] WHERE Id = @CurrentUser_Id COLLATE NOCASE;
SELECT * FROM Menu WHERE SystemName = @DbConnectionInfo_SystemName ORDER BY ViewOrder, PkId;
SELECT p.* FROM MenuPermission p JOIN [User] u ON u.UserGroupPkId = p.UserGroupPkId WHERE u.Id = @CurrentUser_Id COLLATE NOCASE;
SELECT * FROM Configuration WHERE SystemName IS NULL OR SystemName = @DbConnectionInfo_SystemName;
SELECT * FROM Constant WHERE SystemName IS NULL OR SystemName = @DbConnectionInfo_SystemName;
SELECT * FROM CodeEditConfig WHERE SystemName IS NULL OR SystemName = @DbConnectionInfo_SystemName;
SELECT * FROM CodeEditProperty;
SELECT Url, Message FROM Greeting WHERE SystemName IS NULL OR SystemName = @DbConnectionInfo_SystemName;
SELECT GETDATE();
SELECT lower(hex(randomblob(16)));
SELECT lower(hex(randomblob(16)));
SELECT NULL;
