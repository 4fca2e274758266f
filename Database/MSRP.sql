-- MSRP 进尺管理模块数据库结构 (T-SQL)
-- 表名与 IXVOTEC.MSRP.ZipName.ZipClassName.GetLayerFullName 返回的名称一致

-- 用户表
CREATE TABLE MSRP_UserInfo (
    LoginID nvarchar(50) NOT NULL PRIMARY KEY,
    UserName nvarchar(50) NOT NULL
);

-- 用户设置表
CREATE TABLE MSRP_UserSettingInfo (
    LoginID nvarchar(50) NOT NULL PRIMARY KEY,
    WFMSetting image NULL
);

-- 掘进队
CREATE TABLE MSRP_DugTeamInfo (
    DugTeamID int IDENTITY(1,1) PRIMARY KEY,
    DugTeamName nvarchar(50) NOT NULL
);

-- 掘进班次
CREATE TABLE MSRP_DugClassInfo (
    DugClassID int IDENTITY(1,1) PRIMARY KEY,
    DugClassName nvarchar(50) NOT NULL,
    DugTeamID int NOT NULL,
    Sequence int NOT NULL
);

-- 掘进工作面
CREATE TABLE MSRP_DugFaceInfo (
    DugFaceID nvarchar(50) NOT NULL PRIMARY KEY,
    DugFaceName nvarchar(100) NOT NULL,
    DugFaceType int NOT NULL DEFAULT 0,
    DugTeamID int NOT NULL,
    DugStatus int NOT NULL DEFAULT 0,
    IsFinish bit NOT NULL DEFAULT 0,
    IsOutburstFace bit NOT NULL DEFAULT 0,
    WorkFaceType int NOT NULL DEFAULT 0,
    DesignTunnUID nvarchar(38) NULL,
    ConstructTunnUID nvarchar(38) NULL,
    StartX float NULL,
    StartY float NULL
);

-- 掘进日志
CREATE TABLE MSRP_DugLogInfo (
    DugLogID int IDENTITY(1,1) PRIMARY KEY,
    DugDate datetime NOT NULL,
    DugFaceID nvarchar(50) NOT NULL,
    DugClassID int NOT NULL,
    DugLength float NOT NULL DEFAULT 0,
    WorkPerson int NOT NULL DEFAULT 0,
    CurTaskType int NULL,
    NextTaskType int NULL,
    TotalLength float NOT NULL DEFAULT 0,
    IsCheck bit NULL,
    CheckLength float NULL,
    RcdTime datetime NULL,
    RcdUserCode nvarchar(50) NULL
);

-- 采煤队
CREATE TABLE MSRP_CoalTeamInfo (
    CoalTeamID int IDENTITY(1,1) PRIMARY KEY,
    CoalTeamName nvarchar(50) NOT NULL
);

-- 采煤班次
CREATE TABLE MSRP_CoalClassInfo (
    CoalClassID int IDENTITY(1,1) PRIMARY KEY,
    CoalClassName nvarchar(50) NOT NULL,
    CoalTeamID int NOT NULL,
    Sequence int NOT NULL
);

-- 采煤工作面
CREATE TABLE MSRP_CoalFaceInfo (
    CoalFaceID nvarchar(50) NOT NULL PRIMARY KEY,
    CoalFaceName nvarchar(100) NOT NULL,
    CoalTeamID int NOT NULL,
    IsDesert bit NOT NULL DEFAULT 0,
    IsOutburstFace bit NOT NULL DEFAULT 0,
    ToCoalSeamCode nvarchar(50) NULL,
    FaceUID nvarchar(38) NULL,
    GolfUID nvarchar(38) NULL
);

-- 采煤面组成巷道 (CoalTunID 以工作面编号开头; TunType 1=机巷 2=风巷; TunPoints 为 "x y,x y,..." 坐标串)
CREATE TABLE MSRP_CoalTunInfo (
    CoalTunID nvarchar(60) NOT NULL PRIMARY KEY,
    TunType int NOT NULL,
    TunPoints nvarchar(4000) NOT NULL
);

-- 采煤日志
CREATE TABLE MSRP_CoalLogInfo (
    CoalLogID int IDENTITY(1,1) PRIMARY KEY,
    CoalFaceID nvarchar(50) NOT NULL,
    CoalDate datetime NOT NULL,
    CoalClassID int NOT NULL,
    MTunLength float NOT NULL DEFAULT 0,
    WTunLength float NOT NULL DEFAULT 0,
    TotalMLength float NOT NULL DEFAULT 0,
    TotalWLength float NOT NULL DEFAULT 0
);

-- 连队地质预测
CREATE TABLE MSRP_FaceForecaseInfo (
    RID int IDENTITY(1,1) PRIMARY KEY,
    FaceCode nvarchar(50) NOT NULL,
    WorkDate datetime NOT NULL,
    WorkClass nvarchar(20) NOT NULL,
    FaultStatus nvarchar(200) NULL,
    GasStatus nvarchar(200) NULL,
    CoalStatus nvarchar(200) NULL,
    OtherStatus nvarchar(200) NULL,
    CoalThick float NOT NULL DEFAULT 0,
    LooseThick float NOT NULL DEFAULT 0,
    RcdTime datetime NULL,
    RcdUserCode nvarchar(50) NULL
);

-- 主程序配置文件中的默认登录用户
INSERT INTO MSRP_UserInfo(LoginID,UserName) VALUES('admin','管理员');
