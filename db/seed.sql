-- Rows the start needs: the setup records the setup reader loads, the sign-in member, nothing in cpm (the contract check refuses).
-- setup: su_kwamok '00' su_no 'XML' is the server setup XML (<Setup>, read into WSREC by the XmlReadToSurec element names);
-- su_kwamok '00' su_no 'SAUPXML' is the per-site XML (<사업자Setup> with 사업자1..사업자4, the XmlReadToKwaSuRec names);
-- site '01' rows 020 (hospital name), 021 (department), 025 (institution code) as SetupModel documents them.
REPLACE INTO `cs2002`.`setup` (su_kwamok, su_no, su_value) VALUES
('00', 'XML', '<Setup><ServerPath Value="127.0.0.1"/><DBDir Value="cs2002"/><DBEtc Value="4"/><JinryoDir Value="jin"/><MisDir Value="mis"/><HosName Value="테스트의원"/><HanbangYn Value="False"/><PassYn Value="False"/><Setup153 Value="N"/><Setup204 Value="N"/><Setup206 Value="N"/></Setup>'),
('00', 'SAUPXML', '<사업자Setup><사업자1><Yoyangno Value="12345678"/><Sangho Value="테스트의원"/><Kwamok Value="01"/><kSetup11 Value="N"/></사업자1><사업자2><Yoyangno Value=""/><Sangho Value=""/><Kwamok Value=""/><kSetup11 Value="N"/></사업자2><사업자3><Yoyangno Value=""/><Sangho Value=""/><Kwamok Value=""/><kSetup11 Value="N"/></사업자3><사업자4><Yoyangno Value=""/><Sangho Value=""/><Kwamok Value=""/><kSetup11 Value="N"/></사업자4></사업자Setup>'),
('01', '020', '테스트의원'),
('01', '021', '01'),
('01', '025', '12345678');

-- Sign-in: user admin, password admin; user_pass is the lower-case hex SHA-256 of the UTF-8 password (MemberRepository.VerifyLogin).
REPLACE INTO `cs2002`.`member` (user_id, user_pass, user_name, user_bu, user_part, user_jungji, user_lock, user_indate, user_ymd)
VALUES ('admin', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', '관리자', '00', '9', '', '', DATE_FORMAT(NOW(), '%Y%m%d'), DATE_FORMAT(NOW(), '%Y%m%d'));
