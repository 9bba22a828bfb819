-- ライブラリのログ（mm50Database拡張機能.doSaveLog）
CREATE TABLE [mm50_ログ] (
    [id] int IDENTITY(1,1) NOT NULL,
    [更新日時] datetime NOT NULL default (getdate()),
    [種別] nvarchar(50) NULL,
    [ログ] nvarchar(max) NULL,
    [機能名称] nvarchar(50) NULL,
    [その他] nvarchar(max) NULL
)
GO
