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
    miejscowosc text
);

create table if not exists mbiz.kontrahent_adres (
    adres_id serial primary key,
    kontr_id int4 not null,
    ulica text,
    kod_pocztowy text,
    miejscowosc text
);
