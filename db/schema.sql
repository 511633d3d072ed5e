-- The ERP's database, in its plainest form: every table, sequence and function the modules use.
-- Loaded on every start, so each statement may run again.
create schema if not exists mbiz;

create table if not exists mbiz.sv_log (
    id serial primary key,
    czas timestamp not null default now(),
    zrodlo text,
    opis text,
    wyjatek text
);

-- issue 6: bonus thresholds and bonus settlements (parts 003, 006, 028) and the ERP tables they read
create table if not exists mbiz.kontrahent (
    kontr_id serial primary key,
    nazwa text
);

create table if not exists mbiz.grupa_rabatowa (
    gr_id serial primary key,
    nazwa_grupy text
);

create table if not exists mbiz.artykul (
    art_id serial primary key,
    prefiks varchar(10),
    nr_grupy_rabatowej int
);

create table if not exists mbiz.grupa_artykul (
    article_id int not null,
    data text
);

create table if not exists mbiz.dokument_sp (
    doksp_id serial primary key,
    kontr_id int,
    rodzaj varchar(2),
    numer text,
    data_wystawienia timestamp
);

create table if not exists mbiz.pozycja (
    poz_id serial primary key,
    doksp_id int not null,
    art_id int not null,
    wartosc_brutto numeric(14,2),
    wartosc_vat numeric(14,2)
);

create table if not exists mbiz.prog_bonusowy (
    prog_id serial primary key,
    nazwa_progu text,
    wartosc_bonusu numeric(7,2),
    dolny_prog_bonusu numeric(14,2),
    gorny_prog_bonusu numeric(14,2),
    data_poczatkowa timestamp,
    data_koncowa timestamp,
    cykl varchar(20),
    kontr_id int not null,
    aktywny boolean not null default true
);

create table if not exists mbiz.prog_bonusowy_prefiks (
    prog_id int not null,
    prefiks varchar(10) not null
);

create table if not exists mbiz.prog_bonusowy_grupa_rabatowa (
    prog_id int not null,
    grupa_rabatowa_id int not null
);

create table if not exists mbiz.faktura_bonusowa (
    faktura_bonusowa_id serial primary key,
    nazwa_faktury text,
    data_utworzenia timestamp,
    rabat_okres_poczatkowy timestamp,
    rabat_okres_koncowy timestamp,
    wartosc_netto numeric(14,2),
    vat numeric(5,2),
    prog_id int not null
);

create table if not exists mbiz.faktura_bonusowa_faktura (
    faktura_bonusowa_id int not null,
    doksp_id int not null
);

create table if not exists mbiz.prints (
    document_id int not null,
    document_type varchar(2) not null,
    printed_at timestamp not null default now()
);

create table if not exists mbiz.numeracja (
    rodzaj_dokumentu varchar(10) primary key,
    numer int not null
);

create table if not exists mbiz.dokument_html (
    dokument_id text primary key,
    html text
);
