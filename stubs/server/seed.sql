-- Stands in for an Informix server: a small store database in SQLite, with the Informix catalog
-- tables that the add-in queries describing it. Build a server file with: sqlite3 x.db < seed.sql

-- What IfxConnection.ServerType and ServerVersion report after Open.
create table stub_server (server_type varchar(18), server_version varchar(18));
insert into stub_server values ('IDS', '11.70.0000');

-- The store tables (the serial columns are SQLite integer primary keys).
create table customer (
    customer_num integer primary key,
    fname char(15),
    lname char(15),
    company varchar(20),
    city varchar(15)
);
create unique index ix_cust_name on customer (lname, fname);

create table orders (
    order_num integer primary key,
    order_date date,
    customer_num integer not null references customer (customer_num),
    ship_instruct varchar(40),
    total_price decimal(8,2)
);
create index ix_orders_cust on orders (customer_num);

insert into customer values (101, 'Ludwig', 'Pauli', 'All Sports Supplies', 'Sunnyvale');
insert into customer values (102, 'Carole', 'Sadler', 'Sports Spot', 'San Francisco');
insert into customer values (103, 'Philip', 'Currie', 'Phil''s Sports', 'Palo Alto');

insert into orders values (1001, '2024-05-20', 101, 'express', 250.00);
insert into orders values (1002, '2024-05-21', 102, null, 1200.50);
insert into orders values (1003, '2024-05-22', 101, 'ring bell twice', 99.99);

-- GetSourceSQL of procedures and functions reads this table for an empty source result.
create table sysroutines (procid integer);

-- The catalog. Catalog tables have tabids below 100, user tables from 100 on.
create table systables (
    tabname varchar(128),
    owner varchar(32),
    tabid integer primary key,
    ncols smallint,
    nindexes smallint,
    created date,
    tabtype char(1)
);
insert into systables values ('systables', 'informix', 1, 7, 1, '2024-05-01', 'T');
insert into systables values ('syscolumns', 'informix', 2, 5, 1, '2024-05-01', 'T');
insert into systables values ('sysindexes', 'informix', 3, 22, 1, '2024-05-01', 'T');
insert into systables values ('sysconstraints', 'informix', 4, 6, 1, '2024-05-01', 'T');
insert into systables values ('sysprocedures', 'informix', 5, 11, 1, '2024-05-01', 'T');
insert into systables values ('sysprocbody', 'informix', 6, 4, 1, '2024-05-01', 'T');
insert into systables values ('sysprocauth', 'informix', 7, 4, 1, '2024-05-01', 'T');
insert into systables values ('sysroutinelangs', 'informix', 8, 2, 1, '2024-05-01', 'T');
insert into systables values ('sysroutines', 'informix', 9, 1, 0, '2024-05-01', 'T');
insert into systables values ('customer', 'informix', 100, 5, 2, '2024-05-20', 'T');
insert into systables values ('orders', 'informix', 101, 5, 2, '2024-05-20', 'T');

-- coltype: 0 char, 2 integer, 5 decimal, 6 serial, 7 date, 13 varchar; plus 256 when not null.
-- collength of a decimal is precision * 256 + scale.
create table syscolumns (
    colname varchar(128),
    tabid integer,
    colno smallint,
    coltype smallint,
    collength smallint,
    primary key (tabid, colno)
);
insert into syscolumns values ('customer_num', 100, 1, 262, 4);
insert into syscolumns values ('fname', 100, 2, 0, 15);
insert into syscolumns values ('lname', 100, 3, 0, 15);
insert into syscolumns values ('company', 100, 4, 13, 20);
insert into syscolumns values ('city', 100, 5, 13, 15);
insert into syscolumns values ('order_num', 101, 1, 262, 4);
insert into syscolumns values ('order_date', 101, 2, 7, 4);
insert into syscolumns values ('customer_num', 101, 3, 258, 4);
insert into syscolumns values ('ship_instruct', 101, 4, 13, 40);
insert into syscolumns values ('total_price', 101, 5, 5, 2050);

-- idxtype U unique, D duplicates allowed; names that start with a blank are made by constraints.
create table sysindexes (
    idxname varchar(128),
    owner varchar(32),
    tabid integer,
    idxtype char(1),
    clustered char(1),
    part1 smallint, part2 smallint, part3 smallint, part4 smallint,
    part5 smallint, part6 smallint, part7 smallint, part8 smallint,
    part9 smallint, part10 smallint, part11 smallint, part12 smallint,
    part13 smallint, part14 smallint, part15 smallint, part16 smallint,
    nunique integer
);
insert into sysindexes values (' 100_1', 'informix', 100, 'U', ' ', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 3);
insert into sysindexes values ('ix_cust_name', 'informix', 100, 'U', ' ', 3, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 3);
insert into sysindexes values (' 101_2', 'informix', 101, 'U', ' ', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 3);
insert into sysindexes values ('ix_orders_cust', 'informix', 101, 'D', ' ', 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2);

-- constrtype P primary key, U unique, R referential (foreign key).
create table sysconstraints (
    constrid integer primary key,
    constrname varchar(128),
    owner varchar(32),
    tabid integer,
    constrtype char(1),
    idxname varchar(128)
);
insert into sysconstraints values (1, 'u100_1', 'informix', 100, 'P', ' 100_1');
insert into sysconstraints values (2, 'u101_2', 'informix', 101, 'P', ' 101_2');
insert into sysconstraints values (3, 'r101_3', 'informix', 101, 'R', 'ix_orders_cust');

create table sysroutinelangs (
    langid integer primary key,
    langname char(30)
);
insert into sysroutinelangs values (0, 'builtin');
insert into sysroutinelangs values (1, 'c');
insert into sysroutinelangs values (2, 'spl');
insert into sysroutinelangs values (3, 'java');

-- isproc t for a procedure, f for a function; mode O (owner) and D (DBA) mark user routines,
-- lower-case modes system ones. paramstyle I is the Informix style.
create table sysprocedures (
    procname varchar(128),
    owner varchar(32),
    procid integer primary key,
    mode char(1),
    numargs integer,
    isproc char(1),
    specificname varchar(128),
    externalname varchar(255),
    paramstyle char(1),
    langid integer,
    procflags integer
);

-- datakey T routine text, D documentation, E creation time; seqno orders the rows of one key.
create table sysprocbody (
    procid integer,
    datakey char(1),
    seqno integer,
    data varchar(256),
    primary key (procid, datakey, seqno)
);

-- procauth e: execute.
create table sysprocauth (
    grantor varchar(32),
    grantee varchar(32),
    procid integer,
    procauth char(1)
);

-- routines
insert into sysprocedures values ('add_customer', 'informix', 1, 'O', 4, 't', null, null, 'I', 2, 0);
insert into sysprocbody values (1, 'T', 1, 'create procedure informix.add_customer(p_fname char(15), p_lname char(15), p_city varchar(15),
    out p_customer_num integer)
');
insert into sysprocbody values (1, 'T', 2, '    insert into customer (customer_num, fname, lname, city) values (0, p_fname, p_lname, p_city);
    let p_customer_num = dbinfo(''sqlca.sqlerrd1'');
end procedure;
');
insert into sysprocbody values (1, 'D', 1, 'Adds a customer and hands back its number.');
insert into sysprocbody values (1, 'E', 1, '2024-05-20 10:00:00');
insert into sysprocauth values ('informix', 'public', 1, 'e');

insert into sysprocedures values ('order_total', 'informix', 2, 'O', 1, 'f', 'order_total_sum', null, 'I', 2, 0);
insert into sysprocbody values (2, 'T', 1, 'create function informix.order_total(p_customer_num integer) returning decimal(8,2)
    specific order_total_sum;
    define v_total decimal(8,2);
    select sum(total_price) into v_total from orders where customer_num = p_customer_num;
    return v_total;
end function;
');
insert into sysprocbody values (2, 'D', 1, 'Sum of the orders of one customer.');
insert into sysprocbody values (2, 'E', 1, '2024-05-20 10:05:00');
insert into sysprocauth values ('informix', 'public', 2, 'e');

insert into sysprocedures values ('customer_orders', 'informix', 3, 'O', 2, 'f', null, null, 'I', 2, 0);
insert into sysprocbody values (3, 'T', 1, 'create function informix.customer_orders(p_customer_num integer, p_since date)
    returning integer as order_num, date as order_date, decimal(8,2) as total_price;
');
insert into sysprocbody values (3, 'T', 2, '    define v_num integer;
    define v_date date;
    define v_price decimal(8,2);
    foreach select order_num, order_date, total_price into v_num, v_date, v_price
            from orders where customer_num = p_customer_num and order_date >= p_since
        return v_num, v_date, v_price with resume;
    end foreach;
end function;
');
insert into sysprocbody values (3, 'D', 1, 'The orders of one customer since a date.');
insert into sysprocbody values (3, 'E', 1, '2024-05-20 10:10:00');
insert into sysprocauth values ('informix', 'public', 3, 'e');
-- end routines
