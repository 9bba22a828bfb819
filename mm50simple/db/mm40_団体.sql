-- 団体（共通テーブル）と、ライブラリが読む団体ビュー
CREATE TABLE [mm40_団体] (
    [団体_ID] int NOT NULL PRIMARY KEY,
    [団体_名称] nvarchar(50) NOT NULL,
    [団体_説明] nvarchar(200) NULL,
    [団体_保険者番号] nvarchar(8) NULL,
    [団体_保健指導機関番号] nvarchar(10) NULL,
    [団体_個人識別キー] nvarchar(100) NULL
)
GO
CREATE VIEW [mm50_団体_v] AS
    SELECT [団体_ID], [団体_名称], [団体_説明], [団体_保険者番号], [団体_保健指導機関番号], [団体_個人識別キー] FROM [mm40_団体]
GO
CREATE VIEW [mm70_団体_v] AS
    SELECT [団体_ID], [団体_名称], [団体_説明], [団体_保険者番号], [団体_保健指導機関番号], [団体_個人識別キー] FROM [mm40_団体]
GO
