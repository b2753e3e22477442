CREATE TABLE BudgetSegmentDef (Position INTEGER PRIMARY KEY, Description TEXT, Length INTEGER NOT NULL);
CREATE TABLE BudgetNumber (BudgetNumberKey INTEGER PRIMARY KEY, Code TEXT, Description TEXT, ExpireDate DATETIME,
  "Segment1.Code" TEXT,
  "Segment2.Code" TEXT,
  "Segment3.Code" TEXT,
  "Segment4.Code" TEXT,
  "Segment5.Code" TEXT,
  "Segment6.Code" TEXT,
  "Segment7.Code" TEXT,
  "Segment8.Code" TEXT,
  "Segment9.Code" TEXT,
  "Segment10.Code" TEXT,
  "Segment11.Code" TEXT,
  "Segment12.Code" TEXT,
  "Segment13.Code" TEXT,
  "Segment14.Code" TEXT,
  "Segment15.Code" TEXT);
CREATE TABLE BudgetNumberSegment1 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment2 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment3 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment4 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment5 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment6 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment7 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment8 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment9 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment10 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment11 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment12 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment13 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment14 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
CREATE TABLE BudgetNumberSegment15 (Code TEXT PRIMARY KEY, Description TEXT, EffectiveDate DATETIME, ExpireDate DATETIME);
