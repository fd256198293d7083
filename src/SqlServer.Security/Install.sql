-- Registers the SQL functions of SqlServer.Security with SQL Server.
-- BinDir is the folder of the built SqlServer.Security.dll; Security.Core.dll beside it loads as its dependency.
CREATE ASSEMBLY [SqlServer.Security]
FROM '$(BinDir)\SqlServer.Security.dll'
WITH PERMISSION_SET = SAFE;
GO

CREATE FUNCTION dbo.HashPassword(@password NVARCHAR(4000)) RETURNS NVARCHAR(4000)
AS EXTERNAL NAME [SqlServer.Security].[Peldevio.SqlServer.Authentication].HashPassword;
GO

CREATE FUNCTION dbo.GeneratePassword(@length INT) RETURNS NVARCHAR(4000)
AS EXTERNAL NAME [SqlServer.Security].[Peldevio.SqlServer.Authentication].GeneratePassword;
GO

CREATE FUNCTION dbo.CreatePasswordSalt() RETURNS NVARCHAR(4000)
AS EXTERNAL NAME [SqlServer.Security].[Peldevio.SqlServer.Authentication].CreatePasswordSalt;
GO
