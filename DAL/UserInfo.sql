create table UserInfo
(
    UserId int identity(1,1) primary key,
    UserName nvarchar(50)
)
