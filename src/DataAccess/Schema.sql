-- The data service's store. Column names are the names of the properties they fill.

-- The organization's report values: one row.
CREATE TABLE organization (
	OrganizationName TEXT,
	TagLine TEXT,
	LogoImage BLOB,
	ItemDate1Lbl TEXT,
	ItemDate2Lbl TEXT,
	ItemText1Lbl TEXT,
	ItemText2Lbl TEXT,
	ItemNbr1Lbl TEXT,
	ItemNbr2Lbl TEXT
);

-- KeywordId is a TranslationKeyword's value.
CREATE TABLE translation (
	KeywordId INTEGER PRIMARY KEY,
	Capitalized TEXT,
	Lowercase TEXT
);

-- The user-defined reports, each with its own logo or none.
CREATE TABLE udf_report (
	Id INTEGER PRIMARY KEY,
	LogoImage BLOB
);
