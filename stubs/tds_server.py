#!/usr/bin/env python3
"""Stand-in for SQL Server, for DalreBex's tests and demo: not SQL Server.

A small TDS 7.4 server on 127.0.0.1. Each database (Historico, DETNEW, SNGPC) is a SQLite file in
the folder given at start, and the T-SQL that DalreBex sends is translated to SQLite: names as
Historico..X, [Historico].[dbo].[X] or dbo.X, TOP n, '+' joining strings, GETDATE(), USE,
IF ... BEGIN ... END, CREATE TABLE with its key and storage clauses, ALTER TABLE .. ADD CONSTRAINT
.. DEFAULT (..) FOR col, IDENTITY, @name parameters (sp_executesql) and transactions. No TLS, any
login is taken, and errors are worded as SQL Server words the ones that DalreBex reads.

usage: python3 tds_server.py --porta 14331 --dados DIR [--init ARQUIVO.sql ...]
The --init scripts (batches split by GO lines) run only when DIR holds no database yet.
Port 0 takes a free port; the first line printed names the port in use.
"""
import argparse
import datetime
import os
import re
import socketserver
import sqlite3
import struct

BANCOS = ('Historico', 'DETNEW', 'SNGPC')
COLLATION = b'\x09\x04\xd0\x00\x34'
PLP_NULL = 0xFFFFFFFFFFFFFFFF
INICIO_COMANDO = {'USE', 'IF', 'BEGIN', 'END', 'ALTER', 'CREATE', 'DROP', 'INSERT', 'UPDATE', 'DELETE'}
FUNCOES_TEXTO = {'REPLACE', 'UPPER', 'LOWER', 'LTRIM', 'RTRIM', 'SUBSTRING'}
TIPOS_TEXTO = {'VARCHAR', 'NVARCHAR', 'CHAR', 'NCHAR', 'TEXT', 'NTEXT'}


class ErroSql(Exception):
    def __init__(self, numero, mensagem):
        super().__init__(mensagem)
        self.numero = numero


ERROS = [
    (r'UNIQUE constraint failed: (\w+)', 2627,
     "Violation of PRIMARY KEY constraint 'PK_{0}'. Cannot insert duplicate key in object 'dbo.{0}'."),
    (r'NOT NULL constraint failed: (\w+)\.(\w+)', 515,
     "Cannot insert the value NULL into column '{1}', table '{0}'; column does not allow nulls. INSERT fails."),
    (r'no such table: (?:\w+\.)?(\w+)', 208, "Invalid object name '{0}'."),
    (r'no such column: (.+)', 207, "Invalid column name '{0}'."),
    (r'near "(.*)": syntax error', 102, "Incorrect syntax near '{0}'."),
]


def erro_sqlserver(erro):
    for padrao, numero, texto in ERROS:
        achado = re.search(padrao, str(erro))
        if achado:
            return ErroSql(numero, texto.format(*achado.groups()))
    return ErroSql(50000, str(erro))


# ---------------------------------------------------------------- T-SQL para SQLite

TOKEN = re.compile(r"\s+|--[^\n]*|/\*.*?\*/|[Nn]?'(?:[^']|'')*'|\[[^\]]*\]|\"[^\"]*\"|[@#]?[A-Za-z_][\w@#$]*"
                   r"|\d+(?:\.\d+)?|<>|!=|<=|>=|\|\||.", re.S)


class Tk:
    def __init__(self, tipo, texto):
        self.tipo, self.texto = tipo, texto  # tipo: str, id, num, op

    @property
    def upper(self):
        return self.texto.upper() if self.tipo == 'id' else None


def tokens(sql):
    saida = []
    for m in TOKEN.finditer(sql):
        t = m.group()
        if t[0].isspace() or t.startswith('--') or t.startswith('/*'):
            continue
        if t[0] in 'Nn' and len(t) > 1 and t[1] == "'" or t[0] == "'":
            saida.append(Tk('str', t[t.index("'") + 1:-1].replace("''", "'")))
        elif t[0] in '["':
            saida.append(Tk('id', t[1:-1]))
        elif t[0].isalpha() or t[0] in '_@#':
            saida.append(Tk('id', t))
        elif t[0].isdigit():
            saida.append(Tk('num', t))
        else:
            saida.append(Tk('op', t))
    return saida


def comandos(tks):
    """Splits a batch at ';' and at the words that start a statement, outside parentheses."""
    lista, atual, nivel = [], [], 0
    for t in tks:
        if t.tipo == 'op' and t.texto in '()':
            nivel += 1 if t.texto == '(' else -1
        if nivel == 0 and (t.texto == ';' and t.tipo == 'op' or t.upper in INICIO_COMANDO):
            if atual:
                lista.append(atual)
            atual = [] if t.texto == ';' else [t]
            if t.upper in ('BEGIN', 'END'):
                lista.append(atual)
                atual = []
            continue
        atual.append(t)
    if atual:
        lista.append(atual)
    return lista


def par(tks, i, passo=1):
    """Index of the parenthesis that matches the one at i, walking forward (1) or back (-1)."""
    abre, fecha = ('(', ')') if passo == 1 else (')', '(')
    nivel = 0
    while 0 <= i < len(tks):
        if tks[i].tipo == 'op' and tks[i].texto == abre:
            nivel += 1
        elif tks[i].tipo == 'op' and tks[i].texto == fecha:
            nivel -= 1
            if nivel == 0:
                return i
        i += passo
    return min(max(i, 0), len(tks) - 1)


def chamada_texto(tks, i_abre, i_fecha):
    nome = tks[i_abre - 1].upper if i_abre > 0 else None
    return nome in FUNCOES_TEXTO or nome == 'CAST' and any(t.upper in TIPOS_TEXTO for t in tks[i_abre:i_fecha])


def e_texto_antes(tks, i):
    t = tks[i - 1] if i > 0 else None
    if t is None:
        return False
    if t.tipo == 'str':
        return True
    return t.texto == ')' and t.tipo == 'op' and chamada_texto(tks, par(tks, i - 1, -1), i - 1)


def e_texto_depois(tks, i):
    if i + 1 >= len(tks):
        return False
    t = tks[i + 1]
    if t.tipo == 'str':
        return True
    return i + 2 < len(tks) and tks[i + 2].texto == '(' and chamada_texto(tks, i + 2, par(tks, i + 2))


def traduz(tks, banco, criar_tabela=False):
    """Turns one T-SQL statement into SQLite text."""
    saida, limite, i = [], None, 0
    while i < len(tks):
        t, u = tks[i], tks[i].upper
        prox = tks[i + 1] if i + 1 < len(tks) else None
        if u == 'INFORMATION_SCHEMA' and i + 2 < len(tks) and tks[i + 2].upper == 'TABLES':
            saida.append("(SELECT 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME FROM %s.sqlite_master WHERE type = 'table')" % banco)
            i += 3
            continue
        if t.tipo == 'id' and prox is not None and prox.texto == '.':
            # db..X, db.dbo.X -> db.X; dbo.X -> banco.X
            if u == 'DBO':
                saida.append(banco + '.')
                i += 2
                continue
            saida.append(t.texto + '.')
            i += 2
            while i < len(tks) and (tks[i].texto == '.' or tks[i].upper == 'DBO' and i + 1 < len(tks) and tks[i + 1].texto == '.'):
                i += 1
            continue
        if u == 'TOP' and saida and saida[-1].upper() in ('SELECT', 'DISTINCT'):
            if prox.texto == '(':
                limite, i = tks[i + 2].texto, i + 4
            else:
                limite, i = prox.texto, i + 2
            continue
        if u == 'GETDATE' and prox is not None and prox.texto == '(':
            saida.append("datetime('now', 'localtime')")
            i += 3
            continue
        if criar_tabela:
            if u in ('CLUSTERED', 'NONCLUSTERED'):
                i += 1
                continue
            if u == 'WITH' and prox is not None and prox.texto == '(':
                i = par(tks, i + 1) + 1
                continue
            if u in ('ON', 'TEXTIMAGE_ON') and prox is not None and prox.tipo == 'id':
                i += 2
                continue
            if u == 'MAX' and saida and saida[-1] == '(':
                saida.pop()
                i += 2
                continue
            if u == 'IDENTITY':
                saida[-1] = 'INTEGER'
                saida.append('PRIMARY KEY AUTOINCREMENT')
                i = par(tks, i + 1) + 1 if prox is not None and prox.texto == '(' else i + 1
                continue
        if t.tipo == 'op' and t.texto == '+' and (e_texto_antes(tks, i) or e_texto_depois(tks, i)):
            saida.append('||')
        elif t.tipo == 'str':
            saida.append("'%s'" % t.texto.replace("'", "''"))
        elif t.tipo == 'id' and t.texto[0] == '@':
            saida.append(':' + t.texto[1:].lower())
        elif t.tipo == 'id' and not re.match(r'^[A-Za-z_][\w$]*$', t.texto):
            saida.append('"%s"' % t.texto)
        else:
            saida.append(t.texto)
        i += 1
    sql = ''
    for parte in saida:
        sql += parte if sql.endswith('.') or not sql else ' ' + parte
    return sql + (' LIMIT %s' % limite if limite else '')


# ---------------------------------------------------------------- execução

def para_data(valor):
    try:
        return datetime.datetime.fromisoformat(valor.decode())
    except ValueError:
        return valor.decode()


sqlite3.register_converter('datetime', para_data)


class Sessao:
    def __init__(self, pasta, banco='Historico'):
        self.db = sqlite3.connect(':memory:', timeout=60, isolation_level=None, check_same_thread=False,
                                  detect_types=sqlite3.PARSE_DECLTYPES)
        for nome in BANCOS:
            self.db.execute('ATTACH DATABASE ? AS %s' % nome, (os.path.join(pasta, nome + '.db'),))
        self.banco = banco or 'Historico'

    def lote(self, sql, parametros=None):
        """Runs a batch; returns a list of (columns, rows) or row counts, one per statement."""
        lista, resultados = comandos(tokens(sql)), []
        parametros = {k.lstrip('@').lower(): v for k, v in (parametros or {}).items()}
        pos = 0

        def bloco(pular):
            nonlocal pos
            while pos < len(lista):
                cmd = lista[pos]
                pos += 1
                cabeca = cmd[0].upper
                if cabeca == 'END':
                    return
                if cabeca == 'BEGIN':
                    bloco(pular)
                elif cabeca == 'IF':
                    verdade = not pular and self.executa('SELECT CASE WHEN %s THEN 1 ELSE 0 END' % traduz(cmd[1:], self.banco),
                                                         parametros)[1][0][0]
                    if pos < len(lista) and lista[pos][0].upper == 'BEGIN':
                        pos += 1
                        bloco(pular or not verdade)
                    else:
                        pos += 1
                        if not pular and verdade:
                            resultados.append(self.comando(lista[pos - 1], parametros))
                elif not pular:
                    resultados.append(self.comando(cmd, parametros))

        bloco(False)
        return [r for r in resultados if r is not None]

    def comando(self, cmd, parametros):
        cabeca = cmd[0].upper
        if cabeca == 'USE':
            self.banco = cmd[1].texto
            return None
        if cabeca == 'ALTER' and any(t.upper == 'DEFAULT' for t in cmd):
            return self.altera_padrao(cmd)
        criar = cabeca == 'CREATE' and len(cmd) > 1 and cmd[1].upper == 'TABLE'
        return self.executa(traduz(cmd, self.banco, criar), parametros)

    def executa(self, sql, parametros):
        try:
            cursor = self.db.execute(sql, parametros)
            if cursor.description is None:
                return cursor.rowcount if cursor.rowcount >= 0 else 0
            return [c[0] for c in cursor.description], cursor.fetchall()
        except sqlite3.Error as erro:
            raise erro_sqlserver(erro)

    def altera_padrao(self, cmd):
        """ALTER TABLE t ADD CONSTRAINT c DEFAULT (expr) FOR col: rebuilds t with the default."""
        tabela = traduz(cmd[2:cmd.index(next(t for t in cmd if t.upper == 'ADD'))], self.banco)
        i = next(k for k, t in enumerate(cmd) if t.upper == 'DEFAULT')
        j = par(cmd, i + 1)
        padrao, coluna = traduz(cmd[i + 1:j + 1], self.banco), cmd[j + 2].texto
        banco, nome = tabela.split('.')
        linha = self.executa('SELECT sql FROM %s.sqlite_master WHERE type = \'table\' AND name = :n COLLATE NOCASE' % banco,
                             {'n': nome})[1]
        if not linha:
            raise ErroSql(4902, "Cannot find the object \"%s\" because it does not exist or you do not have permissions." % nome)
        definicao = re.sub(r'(?i)(\b%s\s+\w+(\s*\(\s*\d+\s*\))?)' % re.escape(coluna), r'\1 DEFAULT %s' % padrao.replace('\\', r'\\'),
                           linha[0][0][linha[0][0].index('('):], count=1)
        for sql in ('SAVEPOINT padrao', 'ALTER TABLE %s RENAME TO %s__antiga' % (tabela, nome),
                    'CREATE TABLE %s %s' % (tabela, definicao), 'INSERT INTO %s SELECT * FROM %s__antiga' % (tabela, tabela),
                    'DROP TABLE %s__antiga' % tabela, 'RELEASE padrao'):
            self.executa(sql, {})
        return 0

    def script(self, texto):
        for lote in re.split(r'(?im)^\s*GO\s*$', texto):
            if lote.strip():
                self.lote(lote)


# ---------------------------------------------------------------- TDS

def b_varchar(texto):
    dados = texto.encode('utf-16-le')
    return bytes([len(dados) // 2]) + dados


def envchange(tipo, novo=b'', antigo=b''):
    corpo = bytes([tipo]) + novo + antigo
    return b'\xe3' + struct.pack('<H', len(corpo)) + corpo


def done(token, status, comando, linhas):
    return bytes([token]) + struct.pack('<HHQ', status, comando, linhas)


def erro_token(numero, mensagem):
    texto = mensagem.encode('utf-16-le')
    corpo = (struct.pack('<iBB', numero, 1, 16) + struct.pack('<H', len(texto) // 2) + texto
             + b_varchar('DALREBEX-STUB') + b_varchar('') + struct.pack('<i', 1))
    return b'\xaa' + struct.pack('<H', len(corpo)) + corpo


def tipo_coluna(valores):
    tipos = {type(v) for v in valores if v is not None}
    if tipos and tipos <= {int}:
        return 'int'
    if tipos and tipos <= {int, float}:
        return 'float'
    if tipos == {datetime.datetime}:
        return 'data'
    return 'texto'


META = {'int': b'\x26\x08', 'float': b'\x6d\x08', 'data': b'\x6f\x08', 'texto': b'\xe7\xff\xff' + COLLATION}


def valor_tds(tipo, v):
    if v is None:
        return struct.pack('<Q', PLP_NULL) if tipo == 'texto' else b'\x00'
    if tipo == 'int':
        return b'\x08' + struct.pack('<q', v)
    if tipo == 'float':
        return b'\x08' + struct.pack('<d', v)
    if tipo == 'data':
        base = datetime.datetime(1900, 1, 1)
        segundos = (v - v.replace(hour=0, minute=0, second=0, microsecond=0)).total_seconds()
        return b'\x08' + struct.pack('<iI', (v - base).days, int(round(segundos * 300)))
    dados = (v if isinstance(v, str) else str(v)).encode('utf-16-le')
    return struct.pack('<Q', len(dados)) + (struct.pack('<I', len(dados)) + dados if dados else b'') + b'\x00\x00\x00\x00'


def resultado_tds(resultado, token_done, mais):
    status = 0x10 | (0x01 if mais else 0)
    if isinstance(resultado, int):
        return done(token_done, status, 0xC3, resultado)
    colunas, linhas = resultado
    tipos = [tipo_coluna([l[k] for l in linhas]) for k in range(len(colunas))]
    saida = bytearray(b'\x81' + struct.pack('<H', len(colunas)))
    for nome, tipo in zip(colunas, tipos):
        saida += struct.pack('<IH', 0, 1) + META[tipo] + b_varchar(nome)
    for linha in linhas:
        saida += b'\xd1' + b''.join(valor_tds(t, v) for t, v in zip(tipos, linha))
    return bytes(saida) + done(token_done, status, 0xC1, len(linhas))


class Leitor:
    def __init__(self, dados, pos=0):
        self.dados, self.pos = dados, pos

    def le(self, n):
        self.pos += n
        return self.dados[self.pos - n:self.pos]

    def u(self, formato):
        return struct.unpack('<' + formato, self.le(struct.calcsize('<' + formato)))[0]

    def plp(self):
        if self.u('Q') == PLP_NULL:
            return None
        partes = []
        while True:
            n = self.u('I')
            if n == 0:
                return b''.join(partes)
            partes.append(self.le(n))

    def valor(self):
        tipo = self.u('B')
        if tipo in (0x26, 0x68, 0x6d):  # INTN, BITN, FLTN
            self.u('B')
            dados = self.le(self.u('B'))
            if not dados:
                return None
            if tipo == 0x6d:
                return struct.unpack('<d' if len(dados) == 8 else '<f', dados)[0]
            return int.from_bytes(dados, 'little', signed=True)
        if tipo in (0xe7, 0xef, 0xa7, 0xaf):  # NVARCHAR, NCHAR, VARCHAR, CHAR
            maximo = self.u('H')
            self.le(5)
            codigo = 'utf-16-le' if tipo in (0xe7, 0xef) else 'cp1252'
            if maximo == 0xFFFF:
                dados = self.plp()
            else:
                n = self.u('H')
                dados = None if n == 0xFFFF else self.le(n)
            return None if dados is None else dados.decode(codigo)
        if tipo in (0x63, 0x23):  # NTEXT, TEXT
            self.u('I')
            self.le(5)
            n = self.u('I')
            return None if n == 0xFFFFFFFF else self.le(n).decode('utf-16-le' if tipo == 0x63 else 'cp1252')
        raise ErroSql(8016, 'Tipo de parametro 0x%02x nao suportado pelo stub.' % tipo)


class Conexao(socketserver.BaseRequestHandler):
    def recebe(self):
        tipo, dados = None, b''
        while True:
            cabecalho = self.recebe_n(8)
            if cabecalho is None:
                return None, None
            tipo, status, tamanho = struct.unpack('>BBH', cabecalho[:4])
            dados += self.recebe_n(tamanho - 8) or b''
            if status & 1:
                return tipo, dados

    def recebe_n(self, n):
        partes = b''
        while len(partes) < n:
            parte = self.request.recv(n - len(partes))
            if not parte:
                return None
            partes += parte
        return partes

    def envia(self, dados, tipo=4):
        tamanho = 4088
        pedacos = [dados[i:i + tamanho] for i in range(0, len(dados), tamanho)] or [b'']
        for n, pedaco in enumerate(pedacos):
            ultimo = n == len(pedacos) - 1
            self.request.sendall(struct.pack('>BBHHBB', tipo, 1 if ultimo else 0, len(pedaco) + 8, 0, (n + 1) % 256, 0) + pedaco)

    def handle(self):
        sessao = None
        while True:
            tipo, dados = self.recebe()
            if tipo is None:
                break
            if tipo == 0x12:  # PRELOGIN
                opcoes = [(0, b'\x0e\x00\x00\x00\x00\x00'), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
                inicio, cabeca, corpo = len(opcoes) * 5 + 1, b'', b''
                for token, valor in opcoes:
                    cabeca += struct.pack('>BHH', token, inicio + len(corpo), len(valor))
                    corpo += valor
                self.envia(cabeca + b'\xff' + corpo)
            elif tipo == 0x10:  # LOGIN7
                posicao, tamanho = struct.unpack('<HH', dados[68:72])
                banco = dados[posicao:posicao + tamanho * 2].decode('utf-16-le')
                sessao = Sessao(self.server.pasta, banco)
                ack = b'\x01' + bytes.fromhex('74000004') + b_varchar('Microsoft SQL Server') + b'\x0e\x00\x00\x00'
                self.envia(envchange(1, b_varchar(sessao.banco), b_varchar('master'))
                           + envchange(7, b'\x05' + COLLATION, b'\x00')
                           + b'\xad' + struct.pack('<H', len(ack)) + ack + done(0xfd, 0, 0, 0))
            elif tipo == 0x06:  # ATTENTION
                self.envia(done(0xfd, 0x20, 0, 0))
            elif tipo in (0x01, 0x03, 0x0e):
                leitor = Leitor(dados, struct.unpack('<I', dados[:4])[0])
                self.envia(self.pedido(sessao, tipo, leitor))
        if sessao:
            sessao.db.close()

    def pedido(self, sessao, tipo, leitor):
        rpc = tipo == 0x03
        saida = b''
        try:
            if tipo == 0x0e:  # transaction manager
                pedido = leitor.u('H')
                if pedido == 5:
                    sessao.executa('BEGIN IMMEDIATE', {})
                    return envchange(8, b'\x08' + struct.pack('<Q', 1), b'\x00') + done(0xfd, 0, 0, 0)
                if sessao.db.in_transaction:
                    sessao.executa('COMMIT' if pedido == 7 else 'ROLLBACK', {})
                return envchange(9 if pedido == 7 else 10, b'\x00', b'\x08' + struct.pack('<Q', 1)) + done(0xfd, 0, 0, 0)
            if rpc:
                if leitor.u('H') != 0xFFFF or leitor.u('H') != 10:
                    raise ErroSql(2812, 'Could not find stored procedure.')
                leitor.u('H')
                valores, parametros = [], {}
                while leitor.pos < len(leitor.dados):
                    nome = leitor.le(leitor.u('B') * 2).decode('utf-16-le')
                    leitor.u('B')
                    valores.append(leitor.valor())
                    if len(valores) > 2:
                        parametros[nome] = valores[-1]
                resultados = sessao.lote(valores[0], parametros)
            else:
                resultados = sessao.lote(leitor.dados[leitor.pos:].decode('utf-16-le'))
            for n, resultado in enumerate(resultados):
                saida += resultado_tds(resultado, 0xff if rpc else 0xfd, rpc or n < len(resultados) - 1)
            final = 0
        except Exception as erro:
            saida += erro_token(getattr(erro, 'numero', 50000), str(erro))
            final = 0x02
        if rpc:
            return saida + b'\x79' + struct.pack('<i', 0) + done(0xfe, final, 0xe0, 0)
        return saida + done(0xfd, final, 0, 0) if final or not saida else saida


class Servidor(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    argumentos = argparse.ArgumentParser()
    argumentos.add_argument('--porta', type=int, default=14331)
    argumentos.add_argument('--dados', required=True)
    argumentos.add_argument('--init', action='append', default=[])
    opcoes = argumentos.parse_args()
    os.makedirs(opcoes.dados, exist_ok=True)
    novo = not any(os.path.exists(os.path.join(opcoes.dados, nome + '.db')) for nome in BANCOS)
    sessao = Sessao(opcoes.dados)
    for nome in BANCOS:
        sessao.db.execute('PRAGMA %s.journal_mode = WAL' % nome)
    if novo:
        for arquivo in opcoes.init:
            with open(arquivo, encoding='utf-8') as f:
                sessao.script(f.read())
    sessao.db.close()
    servidor = Servidor(('127.0.0.1', opcoes.porta), Conexao)
    servidor.pasta = opcoes.dados
    print('tds_server em 127.0.0.1:%d' % servidor.server_address[1], flush=True)
    servidor.serve_forever()


if __name__ == '__main__':
    main()
