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

-- issue 7: e-commerce settings, discount profiles, contractor addresses
create table if not exists mbiz.ecommerce_settings (
    setting_key text primary key,
    setting_value text
);

create table if not exists mbiz.s_profil_rabatowy (
    nr_profilu int4 primary key,
    nazwa text
);

create table if not exists mbiz.kontrahent (
    kontr_id int4 primary key,
    nazwa text,
    ulica text,
    kod_pocztowy text,
    miejscowosc text,
    filia_id int4,
    wyliczanie_ujemnego_rabatu "char" not null default 'N',
    nr_waluty int4
);

create table if not exists mbiz.kontrahent_adres (
    adres_id serial primary key,
    kontr_id int4 not null,
    ulica text,
    kod_pocztowy text,
    miejscowosc text
);

-- issue 8: BaseLinker catalogue: articles, their links, warehouses and stocks, prices
create table if not exists mbiz.artykul (
    art_id int4 primary key,
    prefiks text,
    prefiks_indeks text,
    nazwa text,
    producent text,
    opis text,
    waga numeric,
    rodzaj char(1) default 'T',
    aktywny char(1) default 'T',
    nr_stawki_vat int4,
    podstawowa_cena_zbytu numeric,
    nr_waluty_zbytu int4,
    nr_grupy_rabatowej int4,
    cena_bazowa numeric,
    narzut_cena_bazowa char(1) default 'N'
);

create table if not exists mbiz.artykul_kodkreskowy (
    art_id int4 not null,
    kod_kreskowy text,
    typ text
);

create table if not exists mbiz.artykul_baselinker (
    art_id int4 primary key,
    product_id text,
    category_id text,
    article_stock_config text
);

create table if not exists mbiz.s_stawka_vat (
    nr_stawki_vat int4 primary key,
    procent_vat int4
);

create table if not exists mbiz.s_prefiks (
    prefiks text primary key,
    przelicznik numeric not null default 1,
    aktywny char(1) default 'T'
);

create table if not exists mbiz.s_waluta (
    nr_waluty int4 primary key,
    symbol text,
    kurs_eksportowy numeric,
    kurs_detaliczny numeric,
    domyslna char(1) default 'N'
);

create table if not exists mbiz.rabat (
    kontr_id int4 not null,
    nr_grupy_rabatowej int4 not null,
    rabat_procentowy numeric,
    kurs_specjalny text,
    primary key (kontr_id, nr_grupy_rabatowej)
);

create table if not exists mbiz.s_magazyn (
    nr_magazynu int4 primary key,
    nazwa text,
    opis text,
    aktywny char(1) default 'T',
    do_sprzedazy_online char(1) default 'N',
    filia_id int4
);

create table if not exists mbiz.magazyn (
    art_id int4 not null,
    nr_magazynu int4 not null,
    stan_calkowity int4 not null default 0,
    stan_wz int4 not null default 0,
    stan_rezerwacji int4 not null default 0,
    primary key (art_id, nr_magazynu)
);

create table if not exists mbiz.artykul_motoprofil (
    art_id int4 primary key,
    stan_magazyn_chorzow int4,
    stan_magazyn_warszawa int4,
    stan_magazyn_swiebodzin int4
);

-- issue 9: BaseLinker orders, reservations, sale documents, debts
alter table mbiz.kontrahent add column if not exists skrot text, add column if not exists nip text,
    add column if not exists email text, add column if not exists telefon text, add column if not exists dokument text;
alter table mbiz.kontrahent_adres add column if not exists rodzaj text, add column if not exists nazwa text,
    add column if not exists kraj text, add column if not exists kod_kraju text, add column if not exists telefon text;

create table if not exists mbiz.filia (
    filia_id int4 primary key,
    nazwa text,
    nadrzedna boolean not null default false
);

create table if not exists mbiz.parametr (
    nazwa text primary key,
    wartosc text
);

create table if not exists mbiz.dostawca_online (
    id serial primary key,
    filia_id int4 not null,
    nr_fiks text,
    nr_motonet text
);

create table if not exists mbiz.zamowienie_online (
    id serial primary key,
    czas timestamp not null default now(),
    nr_fiks text,
    nr_motonet text,
    kontr_id int4,
    filia_id int4,
    uzyt_id int4,
    adres_ip text,
    pozycje text
);

create table if not exists mbiz.dokument_mag (
    dokmag_id serial primary key,
    numer text not null,
    rodzaj text not null,
    kontr_id int4,
    data timestamp not null default now(),
    external_id text,
    uwagi text
);

create table if not exists mbiz.dokument_mag_poz (
    id serial primary key,
    dokmag_id int4 not null,
    art_id int4 not null,
    ilosc numeric(12,3) not null,
    cena_brutto numeric(12,2),
    stawka_vat int4
);

create table if not exists mbiz.document_x_external (
    id serial primary key,
    external_id text not null,
    number_rz text,
    number_wz text,
    number_receipe text,
    number_invoice text,
    date_number_rz timestamp,
    date_number_wz timestamp,
    date_number_receipe timestamp,
    date_number_invoice timestamp
);

create table if not exists mbiz.s_sposob_platnosci (
    nr_sposobu_platnosci int4 primary key,
    nazwa text not null,
    termin_dni int4 not null default 0
);

create table if not exists mbiz.dokument_sp (
    doksp_id serial primary key,
    numer text not null,
    rodzaj char(1) not null,
    data_wystawienia timestamp not null default now(),
    kontr_id int4,
    wartosc numeric(12,2) not null default 0,
    nr_sposobu_platnosci int4
);

create table if not exists mbiz.wierzytelnosc (
    wierz_id serial primary key,
    doksp_id int4 not null,
    termin date,
    wartosc numeric(12,2) not null,
    zaplacono numeric(12,2) not null default 0,
    data_splaty date,
    splacone char(1) not null default 'N'
);

create table if not exists mbiz.splata (
    splata_id serial primary key,
    wierz_id int4 not null,
    kwota numeric(12,2) not null,
    kurs numeric(12,4) not null default 1,
    rodzaj char(1),
    data timestamp not null,
    nr_sposobu_platnosci int4
);
