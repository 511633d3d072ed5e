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

-- issue 3: contest (007, 011, 021), delivery routes (008), discounts (023), request/response log (022)
alter table mbiz.kontrahent add column if not exists nr_profilu_rabat integer;
create table if not exists mbiz.artykul (
    art_id integer primary key,
    prefiks text,
    indeks text
);
-- mbiz.dokument_sp: created above
create table if not exists mbiz.dokument_mag (
    dokmag_id integer primary key,
    nr_fakt_dostawcy text
);
alter table mbiz.pozycja add column if not exists dokmag_id integer;
alter table mbiz.pozycja add column if not exists art_id integer;
create table if not exists mbiz.pozycja_zrodlo (
    poz_id integer,
    pz_id integer
);
create table if not exists mbiz.contest (
    contest_id serial primary key,
    contest_name text
);
create table if not exists mbiz.contest_article (
    contest_id integer,
    article_id integer
);
create table if not exists mbiz.contest_position (
    contest_id integer,
    position_id integer
);
create table if not exists mbiz.s_trasa (
    tr_id serial primary key,
    symbol text,
    nazwa text,
    opis text
);
create table if not exists mbiz.s_dostawa (
    dost_id serial primary key,
    nazwa text,
    godzina text,
    opis text
);
create table if not exists mbiz.s_szablon_trasa_dostawa (
    szablon_id serial primary key,
    szablon_nazwa text
);
create table if not exists mbiz.szablon_trasa_dostawa (
    szablon_id integer,
    trasa_id integer,
    dostawa_id integer
);
create table if not exists mbiz.s_grupa_rabatowa (
    nr_grupy_rabatowej integer primary key
);
create table if not exists mbiz.rabat_profil (
    nr_profilu integer,
    nr_grupy_rabatowej numeric,
    wartosc numeric
);
create table if not exists mbiz.rabat (
    kontr_id integer,
    nr_grupy_rabatowej integer,
    rabat_procentowy numeric,
    kurs_specjalny text
);
create table if not exists mbiz.uzytkownik (
    uzyt_id integer primary key,
    nazwisko_imie text
);
create table if not exists mbiz.historia_rabat (
    id serial primary key,
    kontr_id integer,
    nr_grupy_rabatowej integer,
    uzyt_id integer,
    rabat_stan_poprzedni numeric,
    data_zmiany timestamp
);
create table if not exists mbiz.bezpiecznik_brak (
    kontr_id integer,
    nr_grupy_rabatowej numeric
);
create table if not exists mbiz.kontr_min_marza (
    kontr_id integer,
    nr_grupy_rabatowej numeric,
    min_marza numeric
);
create table if not exists mbiz.request_response_log (
    id serial primary key,
    czas timestamp not null default now(),
    method_name text,
    request text,
    response text,
    status_code integer
);

-- issue 10: PDF of a sale document through the document service (016, 029, 026)
create table if not exists mbiz.konfiguracja_globalna (
    nazwa text primary key,
    wartosc text
);
insert into mbiz.konfiguracja_globalna (nazwa, wartosc)
    values ('external_services_address', 'http://127.0.0.1:5080/documents') on conflict do nothing;
create table if not exists mbiz.dystrybutor (
    nr_motonet text,
    nr_fiks text
);
create table if not exists mbiz.dokument_html (
    doksp_id integer primary key,
    html text
);

-- issue 4: article categories, attributes and their links to articles
alter table mbiz.artykul add column if not exists nazwa text;
alter table mbiz.artykul add column if not exists prefiks_indeks text;
alter table mbiz.artykul add column if not exists aktywny char(1) not null default 'T';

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

-- issue 7: e-commerce settings, discount profiles, contractor addresses
create table if not exists mbiz.ecommerce_settings (
    setting_key text primary key,
    setting_value text
);

create table if not exists mbiz.s_profil_rabatowy (
    nr_profilu int4 primary key,
    nazwa text
);

create table if not exists mbiz.kontrahent_adres (
    adres_id serial primary key,
    kontr_id int4 not null,
    ulica text,
    kod_pocztowy text,
    miejscowosc text
);

-- issue 8: BaseLinker catalogue: articles, their links, warehouses and stocks, prices
alter table mbiz.kontrahent add column if not exists filia_id int4;
alter table mbiz.kontrahent add column if not exists wyliczanie_ujemnego_rabatu "char" not null default 'N';
alter table mbiz.kontrahent add column if not exists nr_waluty int4;

alter table mbiz.artykul add column if not exists producent text;
alter table mbiz.artykul add column if not exists opis text;
alter table mbiz.artykul add column if not exists waga numeric;
alter table mbiz.artykul add column if not exists rodzaj char(1) default 'T';
alter table mbiz.artykul add column if not exists nr_stawki_vat int4;
alter table mbiz.artykul add column if not exists podstawowa_cena_zbytu numeric;
alter table mbiz.artykul add column if not exists nr_waluty_zbytu int4;
alter table mbiz.artykul add column if not exists nr_grupy_rabatowej int4;
alter table mbiz.artykul add column if not exists cena_bazowa numeric;
alter table mbiz.artykul add column if not exists narzut_cena_bazowa char(1) default 'N';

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

-- issue 11: eNova export and payments. Contractors' FIKS (their number in eNova) and the contractor
-- data eNova takes; warehouse documents (rodzaj e.g. P PZ, Z WZ, M MM from nr_magazynu to
-- nr_magazynu_docelowego; doksp_id the sale document behind one); eNova payments are recorded in splata.
create table if not exists mbiz.kontrahent_fiks (
    kontr_id int primary key,
    fiks text not null
);
alter table mbiz.kontrahent add column if not exists skrot text;
alter table mbiz.kontrahent add column if not exists regon text;
alter table mbiz.kontrahent add column if not exists sposob_zaplaty text;
alter table mbiz.kontrahent add column if not exists termin int not null default 0;
alter table mbiz.kontrahent add column if not exists rodzaj_podmiotu text;
alter table mbiz.kontrahent add column if not exists forma_prawna text;
alter table mbiz.kontrahent add column if not exists blokada_sprzedazy boolean not null default false;
alter table mbiz.kontrahent add column if not exists kod_pocztowy_zagr text;
alter table mbiz.kontrahent add column if not exists poczta text;
alter table mbiz.kontrahent add column if not exists kod_kraju text;
alter table mbiz.kontrahent add column if not exists nr_rachunku text;
alter table mbiz.kontrahent add column if not exists rodzaj int not null default 0;
alter table mbiz.kontrahent add column if not exists data_utworzenia timestamp not null default now();
alter table mbiz.s_stawka_vat add column if not exists stawka text;
alter table mbiz.dokument_sp add column if not exists data_modyfikacji timestamp;
alter table mbiz.dokument_mag add column if not exists numer text;
alter table mbiz.dokument_mag add column if not exists rodzaj text;
alter table mbiz.dokument_mag add column if not exists kontr_id int;
alter table mbiz.dokument_mag add column if not exists filia_id int;
alter table mbiz.dokument_mag add column if not exists data_wystawienia timestamp;
alter table mbiz.dokument_mag add column if not exists data_operacji date;
alter table mbiz.dokument_mag add column if not exists data_modyfikacji timestamp;
alter table mbiz.dokument_mag add column if not exists nr_magazynu int;
alter table mbiz.dokument_mag add column if not exists nr_magazynu_docelowego int;
alter table mbiz.dokument_mag add column if not exists doksp_id int;

-- issue 9: BaseLinker orders, reservations, sale documents, debts
alter table mbiz.kontrahent add column if not exists dokument text;
alter table mbiz.kontrahent_adres add column if not exists rodzaj text, add column if not exists nazwa text,
    add column if not exists kraj text, add column if not exists kod_kraju text, add column if not exists telefon text;
alter table mbiz.filia add column if not exists nadrzedna boolean not null default false;
alter table mbiz.dokument_mag add column if not exists external_id text, add column if not exists uwagi text;
alter table mbiz.dokument_sp add column if not exists wartosc numeric(12,2) not null default 0,
    add column if not exists nr_sposobu_platnosci int4;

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
    nazwa text not null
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

-- issue 6: bonus thresholds and bonus settlements (parts 003, 006, 028) and the ERP tables they read
-- mbiz.kontrahent, mbiz.artykul (prefiks, nr_grupy_rabatowej), mbiz.dokument_sp: created above
alter table mbiz.pozycja add column if not exists wartosc_brutto numeric(14,2);
alter table mbiz.pozycja add column if not exists wartosc_vat numeric(14,2);

create table if not exists mbiz.grupa_rabatowa (
    gr_id serial primary key,
    nazwa_grupy text
);

create table if not exists mbiz.grupa_artykul (
    article_id int not null,
    data text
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
-- mbiz.dokument_html: created above (issue 10); the settlement's HTML is stored under its id
