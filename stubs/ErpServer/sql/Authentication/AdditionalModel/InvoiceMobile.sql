-- object
-- The Invoice app's part of the sign-in (AdditionalModel): the user's organization.
SELECT o.* FROM Organization o JOIN [User] u ON u.PkId = o.UserPkId WHERE u.Id = @CurrentUser_Id COLLATE NOCASE;
