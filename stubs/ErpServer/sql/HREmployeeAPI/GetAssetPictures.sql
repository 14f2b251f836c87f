-- list
-- Body {AssetPkId}: an asset's pictures (their addresses on this server).
SELECT PkId AS AssetPkId, AssetTypeName, PictureUrl AS ImageUrl FROM EmployeeAsset WHERE PkId = @AssetPkId AND PictureUrl IS NOT NULL;
