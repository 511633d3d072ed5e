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
