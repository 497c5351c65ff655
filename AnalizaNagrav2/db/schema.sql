-- Stand-in for the vendor's MySQL licence and update server (MariaDB from Debian's packages).
-- The plainest schema that Activation.cs and Update.cs query. It holds no licence key and no
-- version row: every key is refused and the program runs as the demo.
CREATE DATABASE IF NOT EXISTS analiza_nagran;
USE analiza_nagran;

CREATE TABLE IF NOT EXISTS activation (
    serialKey VARCHAR(64) NOT NULL PRIMARY KEY,
    activated VARCHAR(16) NULL,
    keytype VARCHAR(16) NULL,
    activationDate VARCHAR(32) NULL,
    expireDate VARCHAR(32) NULL,
    User VARCHAR(100) NULL,
    LastAcces DATETIME NULL
);

CREATE TABLE IF NOT EXISTS version (
    parameter VARCHAR(32) NOT NULL PRIMARY KEY,
    number VARCHAR(32) NOT NULL
);

CREATE USER IF NOT EXISTS 'analiza'@'localhost' IDENTIFIED BY 'analiza';
GRANT SELECT, INSERT, UPDATE, DELETE ON analiza_nagran.* TO 'analiza'@'localhost';
