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

-- issue 4: article categories, attributes and their links to articles
create table if not exists mbiz.artykul (
    art_id integer primary key,
    nazwa text,
    prefiks text,
    indeks text,
    prefiks_indeks text,
    aktywny char(1) not null default 'T'
);

create sequence if not exists mbiz.artykul_category_category_id_seq;
create table if not exists mbiz.artykul_category (
    category_id integer primary key,
    category_name varchar(50) not null,
    external_id integer,
    create_date timestamp,
    last_modification timestamp,
    deleted boolean not null default false
);

create sequence if not exists mbiz.artykul_atrybut_attribute_id_seq;
create table if not exists mbiz.artykul_atrybut (
    attribute_id integer primary key,
    attribute_name varchar(50) not null,
    create_date timestamp,
    last_modification timestamp,
    category_id integer,
    external_id integer,
    deleted boolean not null default false
);

create table if not exists mbiz.artykul_atrybut_map (
    art_id integer not null,
    attribute_id integer not null,
    constraint artykul_atrybut_map_pk primary key (art_id)
);
