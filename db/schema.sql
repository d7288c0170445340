-- The tables and columns that the program's cursors and records use.
CREATE TABLE IF NOT EXISTS Empresa (
	EmpresaId bigint PRIMARY KEY,
	EmpresaCorreo varchar
);
CREATE TABLE IF NOT EXISTS FEFactura (
	EmpresaId bigint,
	FEFechaAlta date,
	FECabId bigint,
	FECabEstadoFactura varchar,
	FEFinInterfase varchar,
	FECabTmstFirma timestamp,
	PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);
CREATE TABLE IF NOT EXISTS MailMensaje (
	EmpresaId bigint,
	MailMensajeId bigint,
	MailMensajeFrom varchar,
	MailMensajeTo varchar,
	MailMensajeFechaHoraEnvio timestamp,
	MailMensajeFechaHoraRecepcion timestamp,
	MailMensajeEntradaSalida varchar,
	MailMensajeProcesado smallint,
	MailMensajeSubject varchar,
	MailMensajeBodyHtml text,
	MailMensajeUniqueId varchar,
	MailMensajeError text,
	PRIMARY KEY (EmpresaId, MailMensajeId)
);
CREATE TABLE IF NOT EXISTS Parametro (
	ParametroCodigo varchar PRIMARY KEY,
	ParametroValor varchar
);
CREATE TABLE IF NOT EXISTS EmpresaParametro (
	EmpresaId bigint,
	ParametroCodigo varchar,
	EmpresaParametroValor varchar,
	PRIMARY KEY (EmpresaId, ParametroCodigo)
);
