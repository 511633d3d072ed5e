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

-- issue 12: KSeF invoice XML: sale documents and their positions, branch (seller), contractor,
-- VAT rates, stored KSeF XML.
create table if not exists mbiz.s_stawka_vat (
    nr_stawki_vat serial primary key,
    procent_vat numeric(5,2) not null
);

create table if not exists mbiz.filia (
    filia_id serial primary key,
    nazwa text,
    nip text,
    ulica text,
    nr_domu text,
    miejscowosc text,
    kod_pocztowy text,
    email text,
    telefon text,
    nr_konta text
);

create table if not exists mbiz.kontrahent (
    kontr_id serial primary key,
    nazwa text,
    nip text,
    nipx text,
    ulica text,
    nr_domu text,
    nr_lokalu text,
    miejscowosc text,
    kod_pocztowy text,
    email text,
    telefon text,
    rodzaj_kraj char(1) not null default 'K',
    aktywny boolean not null default true
);

create table if not exists mbiz.dokument_sp (
    doksp_id serial primary key,
    numer text,
    rodzaj char(1) not null default 'F',
    data_wystawienia timestamp not null default now(),
    data_sprzedazy date,
    termin_platnosci date,
    miejsce_wystawienia text,
    filia_id int,
    kontr_id int,
    waluta varchar(3) not null default 'PLN',
    kurs numeric(12,4) not null default 1,
    skonto numeric(5,2) not null default 0,
    sposob_przelicz smallint not null default 0,
    doksp_id_pow int,
    nr_ksef text
);

create table if not exists mbiz.pozycja (
    poz_id serial primary key,
    doksp_id int,
    lp int,
    poz_id_pow int,
    indeks text,
    nazwa text,
    jm text,
    gtu text,
    ilosc numeric(14,4) not null default 0,
    cena numeric(14,2) not null default 0,
    nr_stawki_vat int
);

create table if not exists mbiz.ksef_xml (
    id serial primary key,
    numer text,
    xml text,
    czas timestamp not null default now()
);
