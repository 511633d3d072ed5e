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
