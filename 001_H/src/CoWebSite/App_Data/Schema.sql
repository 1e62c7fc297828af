-- Schema and seed data of the site: one table per model, one view per vw_aspnet_* model.
-- Keys that the Insert of a model leaves out are made here: int identity or uniqueidentifier default newid().

-- Site tables

CREATE TABLE [CMS] (
    [ID] uniqueidentifier primary key not null default newid(),
    [MvcSettingTypeID] int null,
    [SourceTypeID] int null,
    [Title] nvarchar(256) null,
    [ImagePath] nvarchar(256) null,
    [Overview] ntext null,
    [Author] uniqueidentifier null,
    [ReleaseData] datetime null,
    [KeyWord] nvarchar(256) null,
    [Content] ntext null,
    [AccessCount] int null,
    [State] tinyint null,
    [EditTime] datetime null,
    [Discription] ntext null
);
GO

CREATE TABLE [DbAppSetting] (
    [ID] int identity(1,1) primary key not null,
    [Key] nvarchar(128) null,
    [Value] nvarchar(1024) null,
    [EditTime] datetime null,
    [State] tinyint null,
    [Description] nvarchar(512) null
);
GO

CREATE TABLE [Dictionary] (
    [ID] int identity(1,1) primary key not null,
    [KeyNumber] nvarchar(16) null,
    [Name] nvarchar(128) null,
    [EditTime] datetime null,
    [State] tinyint null,
    [Description] nvarchar(128) null,
    [Enable] bit null
);
GO

CREATE TABLE [Msg] (
    [ID] uniqueidentifier primary key not null default newid(),
    [ParamentID] uniqueidentifier null,
    [MsgTypeID] int null,
    [Title] nvarchar(256) null,
    [Author] nvarchar(128) null,
    [Content] ntext null,
    [ReleaseData] datetime null,
    [Examine] tinyint null,
    [EditTime] datetime null,
    [State] tinyint null,
    [Description] nvarchar(512) null
);
GO

CREATE TABLE [MvcSetting] (
    [ID] int identity(1,1) primary key not null,
    [KeyNumber] nvarchar(32) null,
    [MTypeID] int null,
    [Name] nvarchar(128) null,
    [ControllerName] nvarchar(128) null,
    [ActionName] nvarchar(128) null,
    [RouteValues] nvarchar(512) null,
    [ViewName] nvarchar(128) null,
    [MasterName] nvarchar(128) null,
    [RouteName] nvarchar(128) null,
    [MenuSequence] nvarchar(32) null,
    [Enable] bit null,
    [EditTime] datetime null,
    [State] tinyint null,
    [Description] nvarchar(512) null
);
GO

CREATE TABLE [Resources] (
    [ID] uniqueidentifier primary key not null default newid(),
    [CMSID] uniqueidentifier null,
    [Title] nvarchar(256) null,
    [Path] nvarchar(512) null,
    [ContentLength] decimal(19,0) null,
    [AccessCount] int null,
    [EditTime] datetime null,
    [State] tinyint null,
    [Description] nvarchar(512) null
);
GO

CREATE TABLE [RouteSetting] (
    [ID] int identity(1,1) primary key not null,
    [Name] nvarchar(128) null,
    [Url] nvarchar(256) null,
    [Defaults] nvarchar(512) null,
    [Constraints] nvarchar(512) null,
    [Namespaces] nvarchar(512) null,
    [Sequence] int null,
    [Enable] bit null,
    [EditTime] datetime null,
    [State] tinyint null,
    [Description] nvarchar(512) null
);
GO

-- ASP.NET application services tables (membership, roles, profile, personalization, web events)

CREATE TABLE [aspnet_Applications] (
    [ApplicationName] nvarchar(256) not null,
    [LoweredApplicationName] nvarchar(256) not null,
    [ApplicationId] uniqueidentifier primary key not null default newid(),
    [Description] nvarchar(256) null
);
GO

CREATE TABLE [aspnet_Users] (
    [ApplicationId] uniqueidentifier not null,
    [UserId] uniqueidentifier primary key not null default newid(),
    [UserName] nvarchar(256) not null,
    [LoweredUserName] nvarchar(256) not null,
    [MobileAlias] nvarchar(16) null,
    [IsAnonymous] bit not null default (0),
    [LastActivityDate] datetime null
);
GO

CREATE TABLE [aspnet_Membership] (
    [ApplicationId] uniqueidentifier not null,
    [UserId] uniqueidentifier primary key not null default newid(),
    [Password] nvarchar(128) not null,
    [PasswordFormat] int not null default (0),
    [PasswordSalt] nvarchar(128) not null,
    [MobilePIN] nvarchar(16) null,
    [Email] nvarchar(256) null,
    [LoweredEmail] nvarchar(256) null,
    [PasswordQuestion] nvarchar(256) null,
    [PasswordAnswer] nvarchar(128) null,
    [IsApproved] bit null,
    [IsLockedOut] bit null,
    [CreateDate] datetime null,
    [LastLoginDate] datetime null,
    [LastPasswordChangedDate] datetime null,
    [LastLockoutDate] datetime null,
    [FailedPasswordAttemptCount] int null,
    [FailedPasswordAttemptWindowStart] datetime null,
    [FailedPasswordAnswerAttemptCount] int null,
    [FailedPasswordAnswerAttemptWindowStart] datetime null,
    [Comment] ntext null
);
GO

CREATE TABLE [aspnet_Roles] (
    [ApplicationId] uniqueidentifier not null,
    [RoleId] uniqueidentifier primary key not null default newid(),
    [RoleName] nvarchar(256) not null,
    [LoweredRoleName] nvarchar(256) not null,
    [Description] nvarchar(256) null
);
GO

CREATE TABLE [aspnet_UsersInRoles] (
    [UserId] uniqueidentifier not null,
    [RoleId] uniqueidentifier not null
);
GO

CREATE TABLE [aspnet_Profile] (
    [UserId] uniqueidentifier primary key not null default newid(),
    [PropertyNames] ntext null,
    [PropertyValuesString] ntext null,
    [PropertyValuesBinary] image null,
    [LastUpdatedDate] datetime null
);
GO

CREATE TABLE [aspnet_Paths] (
    [ApplicationId] uniqueidentifier not null,
    [PathId] uniqueidentifier primary key not null default newid(),
    [Path] nvarchar(256) not null,
    [LoweredPath] nvarchar(256) not null
);
GO

CREATE TABLE [aspnet_PersonalizationAllUsers] (
    [PathId] uniqueidentifier primary key not null default newid(),
    [PageSettings] image null,
    [LastUpdatedDate] datetime null
);
GO

CREATE TABLE [aspnet_PersonalizationPerUser] (
    [Id] uniqueidentifier primary key not null default newid(),
    [PathId] uniqueidentifier null,
    [UserId] uniqueidentifier null,
    [PageSettings] image null,
    [LastUpdatedDate] datetime null
);
GO

CREATE TABLE [aspnet_SchemaVersions] (
    [Feature] nvarchar(128) null,
    [CompatibleSchemaVersion] nvarchar(128) null,
    [IsCurrentVersion] bit null
);
GO

INSERT INTO [aspnet_SchemaVersions] ([Feature],[CompatibleSchemaVersion],[IsCurrentVersion]) VALUES (N'membership', N'1', 1);
GO

CREATE TABLE [aspnet_WebEvent_Events] (
    [EventId] nvarchar(36) primary key not null default newid(),
    [EventTimeUtc] datetime null,
    [EventTime] datetime null,
    [EventType] nvarchar(256) null,
    [EventSequence] decimal(19,0) null,
    [EventOccurrence] decimal(19,0) null,
    [EventCode] int null,
    [EventDetailCode] int null,
    [Message] nvarchar(1024) null,
    [ApplicationPath] nvarchar(256) null,
    [ApplicationVirtualPath] nvarchar(256) null,
    [MachineName] nvarchar(256) null,
    [RequestUrl] nvarchar(1024) null,
    [ExceptionType] nvarchar(256) null,
    [Details] ntext null
);
GO

-- ASP.NET views (DataSize is left NULL: no byte-length function is shared by T-SQL and SQLite)

CREATE VIEW [vw_aspnet_Applications] AS
SELECT [ApplicationName], [LoweredApplicationName], [ApplicationId], [Description]
FROM [aspnet_Applications];
GO

CREATE VIEW [vw_aspnet_MembershipUsers] AS
SELECT [m].[UserId] AS [UserId],
       [m].[PasswordFormat] AS [PasswordFormat],
       [m].[MobilePIN] AS [MobilePIN],
       [m].[Email] AS [Email],
       [m].[LoweredEmail] AS [LoweredEmail],
       [m].[PasswordQuestion] AS [PasswordQuestion],
       [m].[PasswordAnswer] AS [PasswordAnswer],
       [m].[IsApproved] AS [IsApproved],
       [m].[IsLockedOut] AS [IsLockedOut],
       [m].[CreateDate] AS [CreateDate],
       [m].[LastLoginDate] AS [LastLoginDate],
       [m].[LastPasswordChangedDate] AS [LastPasswordChangedDate],
       [m].[LastLockoutDate] AS [LastLockoutDate],
       [m].[FailedPasswordAttemptCount] AS [FailedPasswordAttemptCount],
       [m].[FailedPasswordAttemptWindowStart] AS [FailedPasswordAttemptWindowStart],
       [m].[FailedPasswordAnswerAttemptCount] AS [FailedPasswordAnswerAttemptCount],
       [m].[FailedPasswordAnswerAttemptWindowStart] AS [FailedPasswordAnswerAttemptWindowStart],
       [m].[Comment] AS [Comment],
       [u].[ApplicationId] AS [ApplicationId],
       [u].[UserName] AS [UserName],
       [u].[MobileAlias] AS [MobileAlias],
       [u].[IsAnonymous] AS [IsAnonymous],
       [u].[LastActivityDate] AS [LastActivityDate]
FROM [aspnet_Membership] [m]
JOIN [aspnet_Users] [u] ON [m].[UserId] = [u].[UserId];
GO

CREATE VIEW [vw_aspnet_Profiles] AS
SELECT [UserId], [LastUpdatedDate], CAST(NULL AS int) AS [DataSize]
FROM [aspnet_Profile];
GO

CREATE VIEW [vw_aspnet_Roles] AS
SELECT [ApplicationId], [RoleId], [RoleName], [LoweredRoleName], [Description]
FROM [aspnet_Roles];
GO

CREATE VIEW [vw_aspnet_Users] AS
SELECT [ApplicationId], [UserId], [UserName], [LoweredUserName], [MobileAlias], [IsAnonymous], [LastActivityDate]
FROM [aspnet_Users];
GO

CREATE VIEW [vw_aspnet_UsersInRoles] AS
SELECT [UserId], [RoleId]
FROM [aspnet_UsersInRoles];
GO

CREATE VIEW [vw_aspnet_WebPartState_Paths] AS
SELECT [ApplicationId], [PathId], [Path], [LoweredPath]
FROM [aspnet_Paths];
GO

CREATE VIEW [vw_aspnet_WebPartState_Shared] AS
SELECT [PathId], CAST(NULL AS int) AS [DataSize], [LastUpdatedDate]
FROM [aspnet_PersonalizationAllUsers];
GO

CREATE VIEW [vw_aspnet_WebPartState_User] AS
SELECT [PathId], [UserId], CAST(NULL AS int) AS [DataSize], [LastUpdatedDate]
FROM [aspnet_PersonalizationPerUser];
GO

-- Seed: Dictionary. Key numbers grow two digits a level (10 -> 1001). The first row is the top node
-- (empty key number) that Dictionary/Index opens by default, its children are the roots 10, 11, 12.
-- IDs: 1 top, 2 = 10, 3 = 1001, 4 = 1002, 5 = 11, 6 = 1101, 7 = 1102, 8 = 12, 9 = 1201, 10 = 1202

INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'', N'数据字典', getdate(), 0, N'数据字典的顶层', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'10', N'栏目类型', getdate(), 0, N'菜单栏目的类型', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'1001', N'文章列表', getdate(), 0, N'分页列出栏目的文章', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'1002', N'单篇文章', getdate(), 0, N'栏目只显示一篇文章', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'11', N'文章来源', getdate(), 0, N'文章的来源', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'1101', N'原创', getdate(), 0, N'本站原创', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'1102', N'转载', getdate(), 0, N'转载自其他网站', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'12', N'留言类型', getdate(), 0, N'留言的类型', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'1201', N'咨询', getdate(), 0, N'咨询问题', 1);
INSERT INTO [Dictionary] ([KeyNumber], [Name], [EditTime], [State], [Description], [Enable]) VALUES (N'1202', N'建议', getdate(), 0, N'意见与建议', 1);
GO

-- Seed: menu columns. IDs: 1 news list, 2 industry list, 3 single article (about)

INSERT INTO [MvcSetting] ([KeyNumber], [MTypeID], [Name], [ControllerName], [ActionName], [RouteValues], [ViewName], [MasterName], [RouteName], [MenuSequence], [Enable], [EditTime], [State], [Description]) VALUES (N'10', 3, N'新闻动态', N'CMS', N'ListViewToPage10', N'mvcSettingTypeID=1', N'List', N'Site', N'News', N'10', 1, getdate(), 0, N'新闻列表栏目');
INSERT INTO [MvcSetting] ([KeyNumber], [MTypeID], [Name], [ControllerName], [ActionName], [RouteValues], [ViewName], [MasterName], [RouteName], [MenuSequence], [Enable], [EditTime], [State], [Description]) VALUES (N'11', 3, N'行业资讯', N'CMS', N'ListViewToPage6', N'mvcSettingTypeID=2', N'List', N'Site', N'Industry', N'11', 1, getdate(), 0, N'行业资讯列表栏目');
INSERT INTO [MvcSetting] ([KeyNumber], [MTypeID], [Name], [ControllerName], [ActionName], [RouteValues], [ViewName], [MasterName], [RouteName], [MenuSequence], [Enable], [EditTime], [State], [Description]) VALUES (N'12', 4, N'关于我们', N'CMS', N'ViewToPage', N'mvcSettingTypeID=3', N'Page', N'Site', N'About', N'12', 1, getdate(), 0, N'单篇文章栏目');
GO

-- Seed: routes registered before the default {controller}/{action} route

INSERT INTO [RouteSetting] ([Name], [Url], [Defaults], [Constraints], [Namespaces], [Sequence], [Enable], [EditTime], [State], [Description]) VALUES (N'News', N'news/{page}', N'controller="CMS", action="ListViewToPage10", mvcSettingTypeID=1, page=1', null, null, 1, 1, getdate(), 0, N'新闻动态');
INSERT INTO [RouteSetting] ([Name], [Url], [Defaults], [Constraints], [Namespaces], [Sequence], [Enable], [EditTime], [State], [Description]) VALUES (N'Industry', N'industry/{page}', N'controller="CMS", action="ListViewToPage6", mvcSettingTypeID=2, page=1', null, null, 2, 1, getdate(), 0, N'行业资讯');
INSERT INTO [RouteSetting] ([Name], [Url], [Defaults], [Constraints], [Namespaces], [Sequence], [Enable], [EditTime], [State], [Description]) VALUES (N'About', N'about', N'controller="CMS", action="ViewToPage", mvcSettingTypeID=3', null, null, 3, 1, getdate(), 0, N'关于我们');
INSERT INTO [RouteSetting] ([Name], [Url], [Defaults], [Constraints], [Namespaces], [Sequence], [Enable], [EditTime], [State], [Description]) VALUES (N'CMSDetails', N'CMS/Details/{id}', N'controller="CMS", action="Details"', null, null, 4, 1, getdate(), 0, N'文章详细页');
GO

-- Seed: articles (source 6 = 原创, 7 = 转载)

INSERT INTO [CMS] ([ID], [MvcSettingTypeID], [SourceTypeID], [Title], [ImagePath], [Overview], [Author], [ReleaseData], [KeyWord], [Content], [AccessCount], [State], [EditTime], [Discription]) VALUES ('c1000000-0000-0000-0000-000000000001', 1, 6, N'网站正式上线', null, N'公司网站今天正式上线。', '11111111-1111-1111-1111-111111111111', '2013-06-01 09:00:00', N'网站,上线', N'<p>公司网站今天正式上线，欢迎访问。</p>', 0, 0, '2013-06-01 09:00:00', null);
INSERT INTO [CMS] ([ID], [MvcSettingTypeID], [SourceTypeID], [Title], [ImagePath], [Overview], [Author], [ReleaseData], [KeyWord], [Content], [AccessCount], [State], [EditTime], [Discription]) VALUES ('c1000000-0000-0000-0000-000000000002', 1, 6, N'新产品发布', null, N'我们发布了新一代产品。', '11111111-1111-1111-1111-111111111111', '2013-06-05 10:00:00', N'产品', N'<p>我们发布了<strong>新一代产品</strong>，性能更好。</p>', 0, 0, '2013-06-05 10:00:00', null);
INSERT INTO [CMS] ([ID], [MvcSettingTypeID], [SourceTypeID], [Title], [ImagePath], [Overview], [Author], [ReleaseData], [KeyWord], [Content], [AccessCount], [State], [EditTime], [Discription]) VALUES ('c1000000-0000-0000-0000-000000000003', 1, 7, N'公司参加行业展会', null, N'公司参加了本年度的行业展会。', '11111111-1111-1111-1111-111111111111', '2013-06-10 11:00:00', N'展会', N'<p>公司参加了本年度的行业展会，收获很多。</p>', 0, 0, '2013-06-10 11:00:00', null);
INSERT INTO [CMS] ([ID], [MvcSettingTypeID], [SourceTypeID], [Title], [ImagePath], [Overview], [Author], [ReleaseData], [KeyWord], [Content], [AccessCount], [State], [EditTime], [Discription]) VALUES ('c1000000-0000-0000-0000-000000000004', 1, 6, N'夏季假期安排', null, N'夏季假期的安排通知。', '11111111-1111-1111-1111-111111111111', '2013-06-15 12:00:00', N'假期', N'<p>夏季假期为七月一日至七月七日。</p>', 0, 0, '2013-06-15 12:00:00', null);
INSERT INTO [CMS] ([ID], [MvcSettingTypeID], [SourceTypeID], [Title], [ImagePath], [Overview], [Author], [ReleaseData], [KeyWord], [Content], [AccessCount], [State], [EditTime], [Discription]) VALUES ('c1000000-0000-0000-0000-000000000005', 2, 7, N'行业发展报告', null, N'本年度行业发展报告摘要。', '11111111-1111-1111-1111-111111111111', '2013-06-08 09:30:00', N'行业,报告', N'<p>本年度行业保持稳定增长。</p>', 0, 0, '2013-06-08 09:30:00', null);
INSERT INTO [CMS] ([ID], [MvcSettingTypeID], [SourceTypeID], [Title], [ImagePath], [Overview], [Author], [ReleaseData], [KeyWord], [Content], [AccessCount], [State], [EditTime], [Discription]) VALUES ('c1000000-0000-0000-0000-000000000006', 3, 6, N'关于我们', null, N'公司简介。', '11111111-1111-1111-1111-111111111111', '2013-06-01 08:00:00', N'公司,简介', N'<h2>公司简介</h2><p>我们是一家专注于网站建设的公司。</p>', 0, 0, '2013-06-01 08:00:00', null);
GO

-- Seed: resources of the first article

INSERT INTO [Resources] ([ID], [CMSID], [Title], [Path], [ContentLength], [AccessCount], [EditTime], [State], [Description]) VALUES ('e1000000-0000-0000-0000-000000000001', 'c1000000-0000-0000-0000-000000000001', N'上线截图', N'/UserFiles/Upload/c1000000-0000-0000-0000-000000000001/online.jpg', 10240, 0, '2013-06-01 09:00:00', 0, N'网站首页截图');
GO

-- Seed: one approved guestbook message (Examine 2 = 审核通过, type 9 = 咨询)

INSERT INTO [Msg] ([ID], [ParamentID], [MsgTypeID], [Title], [Author], [Content], [ReleaseData], [Examine], [EditTime], [State], [Description]) VALUES ('a1000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000', 9, N'网站很好', N'访客', N'网站做得很好，期待更多内容。', '2013-06-02 14:00:00', 2, '2013-06-02 14:00:00', 0, null);
GO

-- Seed: settings

INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'文件上传目录', N'/UserFiles/Upload/', getdate(), 0, N'上传文件的虚拟目录，以/结尾');
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'文件自动编号', N'true', getdate(), 0, N'上传文件是否自动编号（true/false）');
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'网站描述', N'公司网站', getdate(), 0, null);
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'网站关键字', N'公司,网站', getdate(), 0, null);
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'公司名称', N'示例公司', getdate(), 0, null);
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'公司网址', N'http://127.0.0.1/', getdate(), 0, null);
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'EMAIL', N'admin@example.com', getdate(), 0, null);
INSERT INTO [DbAppSetting] ([Key], [Value], [EditTime], [State], [Description]) VALUES (N'版权', N'版权所有 示例公司', getdate(), 0, null);
GO
