-- 団体1のテーブル（名前は mm団体.rzTables / mmTables保健指導 / mmTableNamesUtils が作る）
CREATE TABLE [mm40_d001_健診] (
    [健診_健診データ番号] int NOT NULL PRIMARY KEY,
    [実施年月日] datetime NULL,
    [個人_名前漢字] nvarchar(50) NULL,
    [個人_名前カナ] nvarchar(50) NULL,
    [個人_性別] int NULL,
    [個人_生年月日] datetime NULL,
    [個人_年度末年齢] int NULL,
    [個人_健診日年齢] int NULL,
    [個人番号] nvarchar(20) NULL,
    [個人_被保険者証等記号] nvarchar(20) NULL,
    [個人_被保険者証等番号] nvarchar(20) NULL,
    [個人_受診券整理番号] nvarchar(20) NULL,
    [個人_利用券整理番号] nvarchar(20) NULL,
    [階層化_ステップ４] int NULL,
    [階層化_動機付け支援相当候補] int NULL,
    [腹囲] float NULL, [腹囲_判定値] int NULL,
    [体重] float NULL, [体重_判定値] int NULL,
    [ＢＭＩ] float NULL, [ＢＭＩ_判定値] int NULL,
    [空腹時血糖] float NULL, [空腹時血糖_判定値] int NULL,
    [ＨｂＡ１ｃ_ＮＧＳＰ] float NULL, [ＨｂＡ１ｃ_ＮＧＳＰ_判定値] int NULL,
    [ＬＤＬコレステロール] float NULL, [ＬＤＬコレステロール_判定値] int NULL,
    [ＨＤＬコレステロール] float NULL, [ＨＤＬコレステロール_判定値] int NULL,
    [中性脂肪] float NULL, [中性脂肪_判定値] int NULL,
    [収縮期血圧] float NULL, [収縮期血圧_判定値] int NULL,
    [拡張期血圧] float NULL, [拡張期血圧_判定値] int NULL,
    [血清尿酸] float NULL, [血清尿酸_判定値] int NULL,
    [ＡＳＴ] float NULL, [ＡＳＴ_判定値] int NULL,
    [ＡＬＴ] float NULL, [ＡＬＴ_判定値] int NULL,
    [γ－ＧＴ] float NULL, [γ－ＧＴ_判定値] int NULL,
    [血清クレアチニン] float NULL, [血清クレアチニン_判定値] int NULL,
    [腎機能_ｅＧＦＲ] float NULL, [腎機能_ｅＧＦＲ_判定値] int NULL,
    [尿蛋白_テキスト] nvarchar(10) NULL, [尿蛋白_テキスト_判定値] int NULL,
    [心電図所見１] nvarchar(100) NULL,
    [眼底検査_シェイエ分類Ｈ_テキスト] nvarchar(10) NULL,
    [眼底検査_シェイエ分類Ｓ_テキスト] nvarchar(10) NULL,
    [眼底検査_キースワグナー分類_テキスト] nvarchar(10) NULL,
    [服薬１_血圧] int NULL,
    [服薬２_血糖] int NULL,
    [服薬３_脂質] int NULL,
    [既往歴１_脳血管] int NULL,
    [既往歴２_心血管] int NULL,
    [既往歴３_腎不全] int NULL
)
GO
CREATE VIEW [mm40_d001_共通_v] AS
    SELECT *,
        CASE [個人_性別] WHEN 1 THEN N'男' WHEN 2 THEN N'女' ELSE N'' END AS [個人_性別_テキスト]
    FROM [mm40_d001_健診]
GO
CREATE TABLE [mm40_d001_判定結果] (
    [判定結果_健診データ番号] int NOT NULL,
    [判定結果_列名] nvarchar(50) NOT NULL,
    [判定結果_判定値] int NULL
)
GO
CREATE TABLE [mm40_d001_団体設定] (
    [key] nvarchar(50) NOT NULL PRIMARY KEY,
    [value] int NULL
)
GO
CREATE TABLE [mm40_d001_保健指導C] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [健診ID] int NOT NULL,
    [保健指導区分] int NULL
)
GO
CREATE TABLE [mm40_d001_保健指導明細C] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [保健指導ID] int NOT NULL,
    [実施日] datetime NULL
)
GO
CREATE TABLE [mm40_d001_保健指導目標C] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [保健指導明細ID] int NOT NULL,
    [目標] nvarchar(200) NULL
)
GO
CREATE TABLE [mm40_d001_保健指導途中終了] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [保健指導ID] int NOT NULL,
    [終了日] datetime NULL
)
GO
