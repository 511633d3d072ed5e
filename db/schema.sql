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

-- issue 11: eNova export (contractors with their FIKS, sale and warehouse documents, lines) and
-- the payments recorded from eNova. dokument_sp.rodzaj: F invoice, G receipt, K/T their corrections;
-- dokument_mag.rodzaj: e.g. P (PZ), Z (WZ), M (MM, from magazyn_id to magazyn_docelowy_id).
create table if not exists mbiz.kontrahent (
    kontr_id serial primary key,
    skrot text,
    nazwa text,
    nip text,
    regon text,
    telefon_kom text,
    email text,
    sposob_zaplaty text,
    termin int not null default 0,
    rodzaj_podmiotu text,
    forma_prawna text,
    blokada_sprzedazy boolean not null default false,
    waluta text,
    ulica text,
    kod_pocztowy text,
    kod_pocztowy_zagr text,
    poczta text,
    miejscowosc text,
    kod_kraju text,
    nr_rachunku text,
    rodzaj int not null default 0,
    data_utworzenia timestamp not null default now()
);
create table if not exists mbiz.kontrahent_fiks (
    kontr_id int primary key,
    fiks text not null
);
create table if not exists mbiz.s_stawka_vat (
    nr_stawki_vat int primary key,
    stawka text,
    procent_vat numeric(5,2) not null
);
create table if not exists mbiz.artykul (
    art_id serial primary key,
    prefiks_indeks text,
    nazwa text,
    rodzaj int not null default 0,
    jm text,
    nr_stawki_vat int
);
create table if not exists mbiz.dokument_sp (
    doksp_id serial primary key,
    numer text not null,
    rodzaj text,
    kontr_id int,
    filia_id int not null default 0,
    data_wystawienia timestamp,
    data_transakcji timestamp,
    data_modyfikacji timestamp,
    doksp_id_korygowany int
);
create table if not exists mbiz.dokument_mag (
    dokmag_id serial primary key,
    numer text not null,
    rodzaj text,
    kontr_id int,
    filia_id int not null default 0,
    data_wystawienia timestamp,
    data_transakcji timestamp,
    data_modyfikacji timestamp,
    nr_fakt_dostawcy text,
    magazyn_id int,
    magazyn_docelowy_id int,
    doksp_id int
);
create table if not exists mbiz.pozycja (
    poz_id serial primary key,
    doksp_id int,
    dokmag_id int,
    art_id int not null,
    ilosc numeric(14,4) not null,
    cena numeric(14,2) not null,
    wartosc_netto numeric(14,2) not null,
    wartosc_vat numeric(14,2) not null,
    wartosc_brutto numeric(14,2) not null
);
create table if not exists mbiz.wierzytelnosc_zaplata (
    id serial primary key,
    doksp_id int not null,
    kwota numeric(14,2) not null,
    data_zaplaty date
);
create table if not exists mbiz.konfiguracja (
    klucz text primary key,
    wartosc text
);
