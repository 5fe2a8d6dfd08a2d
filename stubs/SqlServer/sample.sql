-- SQL Server の代わり（スタブ）のサンプルデータベース（SQLite の DDL に SQL Server の型名）。
-- sqlite3 MASKDB.db < sample.sql で作る。日時は 'yyyy-MM-dd HH:mm:ss' で入れる
CREATE TABLE CUSTOMER (
  ID       int PRIMARY KEY,
  EMAIL    varchar(100) UNIQUE,
  NAME     nvarchar(40),
  KANA     nvarchar(40),
  PHONE    varchar(13),
  AGE      int,
  BIRTHDAY datetime
);
INSERT INTO CUSTOMER VALUES (1, 'taro@example.com',   '山田太郎', 'ヤマダタロウ', '03-1234-5678', 34, '1990-04-01 00:00:00');
INSERT INTO CUSTOMER VALUES (2, 'hanako@example.com', '佐藤花子', 'サトウハナコ', '06-2345-6789', 28, '1996-07-15 00:00:00');
INSERT INTO CUSTOMER VALUES (3, 'jiro@example.com',   '鈴木次郎', 'スズキジロウ', '052-345-6789', 45, '1979-12-03 00:00:00');
INSERT INTO CUSTOMER VALUES (4, 'yuki@example.com',   '高橋由紀', 'タカハシユキ', '011-456-7890', 51, '1973-02-20 00:00:00');
INSERT INTO CUSTOMER VALUES (5, 'ken@example.com',    'Ken Ito',  'イトウケン',   '092-567-8901', 19, '2005-09-09 00:00:00');

CREATE TABLE SHOP (
  SHOP_ID   int PRIMARY KEY,
  SHOP_NAME nvarchar(40)
);
CREATE TABLE SALES (
  SALES_ID int PRIMARY KEY,
  SHOP_ID  int REFERENCES SHOP (SHOP_ID),
  AMOUNT   money,
  SOLD_ON  date
);
INSERT INTO SHOP VALUES (1, '新宿店');
INSERT INTO SHOP VALUES (2, '梅田店');
INSERT INTO SALES VALUES (1, 1, 1200.5, '2024-01-10');
INSERT INTO SALES VALUES (2, 2, 980, '2024-02-14');

CREATE TABLE MEMBER (
  MEMBER_ID int PRIMARY KEY,
  NAME      nvarchar(40),
  UPDATED   datetime
);
CREATE TABLE MEMBER_LOG (
  MEMBER_ID int,
  LOGGED    datetime
);
CREATE TRIGGER TRG_MEMBER_LOG AFTER UPDATE ON MEMBER
BEGIN
  INSERT INTO MEMBER_LOG VALUES (NEW.MEMBER_ID, datetime('now'));
END;
INSERT INTO MEMBER VALUES (1, '田中一郎', '2023-05-01 09:00:00');
INSERT INTO MEMBER VALUES (2, '中村美咲', '2023-06-01 10:30:00');

CREATE TABLE EMPLOYEE (
  EMP_ID   int PRIMARY KEY,
  EMP_NAME nvarchar(40),
  SALARY   int CHECK (SALARY >= 0)
);
INSERT INTO EMPLOYEE VALUES (1, '小林誠', 300000);
INSERT INTO EMPLOYEE VALUES (2, '加藤舞', 280000);

CREATE TABLE ACCESS_LOG (
  USER_NAME   nvarchar(40),
  IP_ADDR     varchar(20),
  ACCESS_DATE datetime
);
INSERT INTO ACCESS_LOG VALUES ('山田太郎', '192.0.2.10', '2024-03-01 08:15:00');
INSERT INTO ACCESS_LOG VALUES ('佐藤花子', '192.0.2.11', '2024-03-02 12:00:00');
INSERT INTO ACCESS_LOG VALUES ('山田太郎', '192.0.2.10', '2024-03-01 08:15:00');
