INSERT INTO DockAppointment VALUES ('WH1', 'North', 'D1', 'A-1', 'Ann Lee', 'TR-7', 'L-100'), ('WH1', 'North', 'D2', 'A-2', 'Bo Chen', 'TR-9', 'L-200');
INSERT INTO DockAppointmentDetail VALUES ('WH1', 'North', 'D1', 'A-1', 'SO-1'), ('WH1', 'North', 'D1', 'A-1', 'SO-2'), ('WH1', 'North', 'D2', 'A-2', 'SO-3');
